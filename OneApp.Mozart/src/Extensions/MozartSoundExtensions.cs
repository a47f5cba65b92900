/*
 * Translates the Mozart line-in sensitivity setting into the core LineInSensitivity enum.
 */
using OneApp.Core.Models.Product.Sound;

namespace OneApp.Mozart.Extensions;
internal static class MozartSoundExtensions
{
	public static LineInSensitivity Convert(this MozartLineInSettingsLineinSensitivity mozartAction)
	{
		switch (mozartAction)
		{
			case MozartLineInSettingsLineinSensitivity.Medium:
				return LineInSensitivity.Medium;
			case MozartLineInSettingsLineinSensitivity.Low:
				return LineInSensitivity.Low;
			case MozartLineInSettingsLineinSensitivity.High:
				return LineInSensitivity.High;
			case MozartLineInSettingsLineinSensitivity.Disabled:
				return LineInSensitivity.NotAvailable;
			// Values without a case of their own map to NotAvailable, the same result as Disabled.
			default:
				return LineInSensitivity.NotAvailable;
		}
	}
}
