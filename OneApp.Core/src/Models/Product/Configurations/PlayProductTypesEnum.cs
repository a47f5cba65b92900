namespace OneApp.Core.Models.Product.Configurations;

/// <remarks>
/// Values beyond ffff are hardcoded configurations for development.
///
/// Do not remove unused values as this will lead to invalid images when the product type is in use the firmware
/// </remarks>
public enum PlayProductTypesEnum
{
	/// <summary>
	/// Unknown is -1. An unset value is 0, which no member has, so it does not read as Unknown.
	/// </summary>
	Unknown = -1,
	CA10 = 0x3000, //12288,
	CA19 = 0x1005, //4101,
	CA19b = 0x101b, //4123,
	CA18 = 0x1004, //4100,
	CA9 = 0x1000, //4096,
	CA9mk2 = 0x1006, //4102,
	SP1 = 0x5000, //20480,
	HP6 = 0x2002, //8194,
	HP2 = 0x8000, //32768,
	HP15 = 0x200E, //8206,
	HP11 = 0x2008, //8200,

	DH4 = 0x91AA04, //9546244,

	DH4NonGva = 0x2030, //8240,
	DH4RafCamora = 0x2035, //8245,
	HP10 = 0x2009, //8201,
	HP14 = 0x2012, //8210,
	CA10mk2 = 0x1007, //4103,
	DP6 = 0x1032, //4146,

	CA16 = 2, //CA16_Original
	/// <summary>
	/// CA17, CA6 and A9mk2 take 3, 4 and 5 from CA16 = 2. Inserting a member among them renumbers
	/// them.
	/// </summary>
	CA17,     //CA17_Original
	CA6,      //C6 Original
	A9mk2,
	HP9 = 0x2003, //8195,
	HP12 = 0x2011, //8209,
	DH8 = 0x91AA01, //9546241,
	DH8NonGva = 0x202F, //8239,
	CA20 = 0x1013, //4115,
	Shanghai = 0x1020, // 4128

	DB1 = 0x2019, //8217,
	DE2 = 0x2018, //8216,
	DE7 = 0x2027, //8231,
	DE6 = 0x201C, //8220,
	DE3 = 0x2022, //8226,
	DE5 = 0x6004, //24580,
	DE9 = 0x6006, //24582,
	DE14 = 0x6013, //24595,
	DE10 = 0x6011, //24593,
	DE10_WFH_UC = 0x6019, //24601,
	DE10_WFH_MS = 0x601A, //24602,
	CALRANEX950 = 0x601B, //24603,
	CALRANEX950_MS = 0x7004,  //28676,
	DE5Rapha = 0x6007, //24583,
	DE4 = 0x2023, //8227,
	DE11 = 0x7005, //28677
	DE18,
	DE18i,
	DE18GP,
	DE19,
	DE20,
	Na = 9546245,
	None,
	StudioConnect,
	StudioConnect2,
	TelveRoH4_NonGVA,
	Calranex950 = CALRANEX950,
	AudioCase = 9546250,
	AudioCaseMicro,
	AudioCaseNano,
	Play4020,
	FreeWayPlay
}
