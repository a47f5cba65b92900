/*
 * Lipsync can change only for TV or Media sources; a null source gives false.
 */
using OneApp.Dratedex.Api.Zone.Resources.Source;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Extensions
{
	public static class SourceExtensions
	{
		public static bool SourceAllowsLipsyncChange(this Api.Zone.Resources.Source.BnrSource source)
		{
			return source != null && (source?.Category == SourceCategory.Tv || source?.Category == SourceCategory.Media);
		}
	}
}
