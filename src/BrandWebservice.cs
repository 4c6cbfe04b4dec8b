using System.Threading.Tasks;

namespace Myapp
{
    public class BrandWebservice
    {
        public BrandWebservice()
        {
        }

		/// <summary>
		/// The rows that the relative url asks of Myconstants.parseurl; null on any failure.
		/// </summary>
		public Task<Brand[]> GetBrandJsonAsync(string url)
		{
            return ParseWebservice.GetJsonAsync<Brand>(url);
		}
	}
}
