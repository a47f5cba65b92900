/*
 * Lazy result states; zero is Uninitialized, so a fresh value starts there.
 */
namespace OneApp.Core.Models.Lazy 
{
	public enum LazyResultState
	{
		Uninitialized,
      	Success,
      	Failed,
	}
}
