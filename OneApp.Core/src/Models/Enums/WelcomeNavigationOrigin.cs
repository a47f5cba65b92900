/*
 * Origins of a welcome navigation, numbered from zero in declaration order.
 */
namespace OneApp.Core.Models.Enums 
{
	public enum WelcomeNavigationOrigin
	{
		Normal,
		AutoSignout,
		EnvironmentSwitchSignout,
		MenuAccount,
		InitialWelcomeView,
		AppTimeoutMessageBox,
		Login,
		Other
	}
}
