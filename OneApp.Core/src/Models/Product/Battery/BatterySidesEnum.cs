namespace OneApp.Core.Models.Product.Battery;

/// <summary>
/// Battery sides. The name both aliases Single, and each lowercase name aliases its capitalised
/// member.
/// </summary>
public enum BatterySidesEnum
{
	Unknown,
	Single,
	Right,
	Left,
	both = Single,
	left = Left,
	right = Right,
	Undefined = Unknown
}
