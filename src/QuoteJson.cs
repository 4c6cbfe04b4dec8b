/*
 * Plain data object that QuoteWebservice fills from JSON; all six properties are strings and start
 * as null.
 */
namespace Myapp
{
    public class QuoteJson
    {
		public QuoteJson()
		{
		}

        public string Chapter { get; set; }
        public string ChapterName { get; set; }
        public string Text { get; set; }
        public string Id { get; set; }
        public string ScriptId { get; set; }
        public string TransId { get; set; }
    }
}
