/*
 * Product type codes, mostly given in hexadecimal with the decimal value noted beside them.
 */
namespace OneApp.Core.Models.Product.Configurations;

public enum BaldwinProductTypesEnum
{
	Unknown,
	BaldwinEvaluationBoard = 0x6000, // 24576
	DP8,
	DH3,
	DE8,
	DH5 = 0x6005, // 24581
	DP3 = 0x6008, // 24584
	DH2, // 24585
	DH2PS = 0x6015, // 24597
	Calranex980 = 0x6016,
	TelveRo500MS = 0x6017,
	TelveRo500UC = 0x6018,
	DH14 = 0x7000, // 28672
	DH14_Dongle = 0x7001,
	DE16 = 0x7002,
	DE16_Case = 0x7003,
	DP9 = 0x7007, // 28679
	/// <summary>
	/// Counts on from DP9, so BaldwinStandard is 0x7008 and None is 0x700B, not zero. Unknown is 0.
	/// </summary>
	BaldwinStandard,
	Belsabex,
	Buxton,
	None,
	RalvinexCaseDE16
}
