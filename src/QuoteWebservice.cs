/*
 * Fetches one verse record over HTTP and turns it into a QuoteJson. GetQuoteJsonAsync sends a GET
 * to the base address with an empty relative path and reads the body. It deserializes the body,
 * skipping null values. Any exception gives a new, empty QuoteJson instead of an error.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;

namespace Myapp
{
    public class QuoteWebservice
    {
        public QuoteWebservice()
        {
        }

		public async Task<QuoteJson> GetQuoteJsonAsync()
		{
            var client = new HttpClient();
            client.BaseAddress = new Uri("http://quranapi.azurewebsites.net/api/verse/?lang=en");
            QuoteJson quote = null;

            try
            {
                var response = await client.GetAsync("");
                var myJson = response.Content.ReadAsStringAsync().Result;
                
                quote = JsonConvert.DeserializeObject<QuoteJson>(myJson, new JsonSerializerSettings
				{
					NullValueHandling = NullValueHandling.Ignore
				});

                return quote;
            }
            catch (NullReferenceException)
            {
            }
            catch (Exception)
			{
			}
    		return new QuoteJson();
		}
	}
}
