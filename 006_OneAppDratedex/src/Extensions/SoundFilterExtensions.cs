using OneApp.Core.Models.Product.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;

// ReSharper disable after CheckNamespace
namespace OneApp.Dratedex.Extensions
{
	public static class SoundFilterExtensions
	{
		/// <summary>
		/// High maps to specialized processing, Low to matrix decode and Off to none; unknown
		/// values give NoProcessing.
		/// </summary>
		public static ContentProcessing ToAppContentProcessing(this SoundMode.ContentProcessing bnrProcessing)
		{
			switch (bnrProcessing)
			{
				case SoundMode.ContentProcessing.High:
					return ContentProcessing.SpecializedProcessing;
				case SoundMode.ContentProcessing.Low:
					return ContentProcessing.MatrixDecodeProcessing;
				case SoundMode.ContentProcessing.Off:
					return ContentProcessing.NoProcessing;
			}
			return ContentProcessing.NoProcessing;
		}

		/// <summary>
		/// The reverse of the mapping above, so a value survives a round trip; unknown values give
		/// Off.
		/// </summary>
		public static SoundMode.ContentProcessing ToBnrContentProcessing(this ContentProcessing appProcessing)
		{
			switch (appProcessing)
			{
				case ContentProcessing.SpecializedProcessing:
					return SoundMode.ContentProcessing.High;
				case ContentProcessing.MatrixDecodeProcessing:
					return SoundMode.ContentProcessing.Low;
				case ContentProcessing.NoProcessing:
					return SoundMode.ContentProcessing.Off;
			}
			return SoundMode.ContentProcessing.Off;
		}
	}
}
