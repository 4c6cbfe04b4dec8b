using System;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;

namespace Myapp
{
    /// <summary>
    /// Fetches a JSON array of rows from Myconstants.parseurl for the Brand, Gadget and Store services.
    /// </summary>
    static class ParseWebservice
    {
		/// <summary>
		/// Any failure, a refused connection or an error status included, yields null.
		/// </summary>
		public static async Task<T[]> GetJsonAsync<T>(string url)
		{
            var client = new HttpClient();
            client.BaseAddress = new Uri(Myconstants.parseurl);

            try
            {
                var response = await client.GetAsync(url);
                response.EnsureSuccessStatusCode();
                var myJson = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<T[]>(myJson, new JsonSerializerSettings
				{
					NullValueHandling = NullValueHandling.Ignore
				});
            }
            catch (Exception)
			{
			}
    		return null;
		}
	}
}
