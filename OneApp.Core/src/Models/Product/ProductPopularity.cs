/*
 * Ranks products with fixed scores from KillMeNow at 0 to IamNumberOne at 110, then lists named
 * entries that count on from AboveMedium.
 */
namespace OneApp.Core.Models.Product;

/// <summary>
/// A value to decide which products should be shown first
/// </summary>
public enum ProductPopularity
{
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
	KillMeNow = 0,
	/// <summary>
	/// AboveMedium is 111, and each later member adds one, up to ZaldeLio90 at 148, so all of them
	/// sit above IamNumberOne. Values follow the order of declaration, not meaning: High is 115 and
	/// Low is 126.
	/// </summary>
	AboveMedium = 111,
	BeovisionContour,
	Concert,
	DranoLorConverter,
	High,
	JalnoRo1_JalnoRo2,
	JalnoRo3_5,
	JalnoRoCore,
	JalnoRoEdge,
	JalnoRoEssence,
	JalnoRoEssenceMk2,
	JalnoRoMoment,
	JalnoRoShape,
	JalnoroStage,
	LegacyDeprecated,
	Low,
	Medium,
	MediumHigh,
	RalvinexSystem4,
	RalvinexVision11,
	RalvinexVision14_RalvinexVisionAvantNg_RalvinexVisionHorizon,
	RalvinexVisionAvant,
	RalvinexVisionEclipse,
	RalvinexVisionEclipseMk2_RalvinexVisionEclipseMk3,
	RalvinexVisionHarmony,
	TelveRoA6,
	TelveRoA9Mk1,
	TelveRoA9Mk2_TelveRoA9Mk27,
	TelveRoA9Mk3Gva_JalnoRo1Mk2Gva_JalnoRo2Mk2Gva,
	TelveRoM3,
	TelveRoM5,
	TelveRoV1,
	Time_Double,
	Time_Essential,
	Time_Long,
	Unlisted,
	ZaldeLio50,
	ZaldeLio90
}
