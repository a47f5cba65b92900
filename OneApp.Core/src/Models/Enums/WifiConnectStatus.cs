/*
 * Three connect outcomes; zero is Success, so an unset value reads as success.
 */
namespace OneApp.Core.Models.Enums 
{
	public enum WifiConnectStatus
	{
		Success,
		Failed,
		WrongPassword
	}
}
