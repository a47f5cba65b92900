/*
 * Declares a native prompt with a message, several positive options, and an optional negative text
 * and title, returning the user's choice as an int.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface INativePromptService
    {
        Task<int> ShowMultiPromptAsync(string message, string[] positiveOptions, string negativeText = null, string title = null);
    }
}
