namespace OneApp.Core.Models.Product;

/// <summary>
/// A value to decide which products should be shown first
/// </summary>
public enum ProductPopularity
{
	/// <summary>
	/// No member has 50, and an unset value is 0, which is KillMeNow.
	/// </summary>
	IamNumberOne = 110,
	IamAHero = 100,
	IamVeryPretty = 90,
	CoolCustomer = 80,
	DoingOk = 70,
	MrAverage = 60,
	IamInDecline = 40,
	Misunderstood = 30,
	HanginInThereBarely = 20,
	NotLongToLive = 10,
	KillMeNow = 0
}
