namespace OneApp.Core.Models.Product;

/// <summary>
/// These are lowercase keys whose text often differs from the member name. For example, Zaldelio28 is
/// "s58" and Gaming is "dh2". Being const, the values are compiled into callers, so a change needs
/// those callers rebuilt.
/// </summary>
public static class ToneTouchProductTypeNames
{
	public const string TelveroA1 = "a1";
	public const string TelveroA1mk2 = "a1_mk2";
	public const string TelveroA2 = "a2";
	public const string TelveroA9 = "a9";
	public const string Beolit = "beolit";
	public const string JalnoroEdge = "edge";
	public const string Motion = "motion";
	public const string HeadPhones = "headphones";
	public const string TelveroM3 = "m3";
	public const string TelveroM5 = "m5";
	public const string TelveroP2 = "p2";
	public const string TelveroP6 = "p6";
	public const string TelveroS3 = "s3";
	public const string Balance = "balance";
	public const string Level = "level";
	public const string Emerge = "emerge";
	public const string Explore = "explore";
	public const string Zaldelio28 = "s58";
	public const string Zaldelio8 = "zaldelio8";
	public const string E8Sport = "de5";
	public const string DH2Calranex = "calranex";
	public const string Gaming = "dh2";
	public const string A9Gen5 = "a9-5gen";
	public const string Jalnoro2Gen3 = "bs2-3gen";
	public const string JalnoroA5 = "a5";
	public const string Calranex950 = "calranex_950";
}
