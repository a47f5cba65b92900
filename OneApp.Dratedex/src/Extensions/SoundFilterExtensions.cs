using OneApp.Core.Models.Product.Sound;
using SoundMode = OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Extensions
{
	public static class SoundFilterExtensions
	{
		/// <summary>
		/// High, Low and Off map to the app's High, Low and Off; unknown values give Off.
		/// </summary>
		public static ContentProcessing ToAppContentProcessing(this SoundMode.ContentProcessing bnrProcessing)
		{
			switch (bnrProcessing)
			{
				case SoundMode.ContentProcessing.High:
					return ContentProcessing.High;
				case SoundMode.ContentProcessing.Low:
					return ContentProcessing.Low;
				case SoundMode.ContentProcessing.Off:
					return ContentProcessing.Off;
			}
			return ContentProcessing.Off;
		}

		/// <summary>
		/// The reverse of the mapping above, so a value survives a round trip; unknown values give
		/// Off.
		/// </summary>
		public static SoundMode.ContentProcessing ToBnrContentProcessing(this ContentProcessing appProcessing)
		{
			switch (appProcessing)
			{
				case ContentProcessing.High:
					return SoundMode.ContentProcessing.High;
				case ContentProcessing.Low:
					return SoundMode.ContentProcessing.Low;
				case ContentProcessing.Off:
					return SoundMode.ContentProcessing.Off;
			}
			return SoundMode.ContentProcessing.Off;
		}
	}
}
