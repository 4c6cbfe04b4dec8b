using System.Threading.Tasks;

namespace Myapp
{
    public class GadgetWebservice
    {
        public GadgetWebservice()
        {
        }

		/// <summary>
		/// The rows that the relative url asks of Myconstants.parseurl; null on any failure.
		/// </summary>
		public Task<Gadget[]> GetGadgetJsonAsync(string url)
		{
            return ParseWebservice.GetJsonAsync<Gadget>(url);
		}
	}
}
