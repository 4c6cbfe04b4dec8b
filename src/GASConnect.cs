using Xamarin.Forms;

namespace Myapp
{
	/// <summary>
	/// Forwards page tracking to the platform's IGAService.
	/// </summary>
	public static class GASConnect
	{
		public static void Track_App_Page (string PageNameToTrack)
		{
			DependencyService.Get<IGAService> ().Track_App_Page (PageNameToTrack);
		}
	}
}
