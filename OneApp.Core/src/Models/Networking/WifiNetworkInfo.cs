/*
 * Wi-Fi network identified by its SSID and BSSID, with equality and hashing over both strings
 * through the Equatable base. None and NoPermission build a new instance on every access.
 * NoPermission puts the marker text in both fields, so it equals any network whose SSID and BSSID
 * both hold that text.
 */
namespace OneApp.Core.Models.Networking;

using Common;

public class WifiNetworkInfo : Equatable<WifiNetworkInfo>
{
	public WifiNetworkInfo(string ssid, string bssid)
	{
		Ssid = ssid;
		Bssid = bssid;
	}

	public static WifiNetworkInfo None { get => new(string.Empty, string.Empty); }
	public static WifiNetworkInfo NoPermission { get => new(NoPermissionText, NoPermissionText); }

	public const string NoPermissionText = "No Permission";

	public string Ssid { get; }
	public string Bssid { get; }

	public override bool Equals(WifiNetworkInfo? other)
		=> Equals(other,
			o => string.Equals(Ssid, o.Ssid) && string.Equals(Bssid, o.Bssid));

	public override int GetHashCode()
		=> GetHashCode(Ssid, Bssid);
}
