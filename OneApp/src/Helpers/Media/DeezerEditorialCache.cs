using OneApp.Sources.Deezer.Models;

namespace OneApp.Helpers.Media
{
	/// <summary>
	/// Static cache service!
	/// Considered a temporary solution. We should later on decide on some core "Smart Cache Service"
	/// </summary>
	public static class DeezerEditorialCache
	{
		/// <summary>
		/// Holds only the last editorial passed in; null until the first call.
		/// </summary>
		public static AppDeezerEditorial DeezerEditorial { get; private set; }

		public static void CacheCurrentEditorial(AppDeezerEditorial editorialData)
		{
			DeezerEditorial = editorialData;
		}
	}
}
