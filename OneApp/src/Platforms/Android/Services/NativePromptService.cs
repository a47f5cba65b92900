using OneApp.Core.Interfaces.Managers;

namespace OneApp.Platforms.Android.Services
{
    internal partial class NativePromptService : INativePromptService
    {
        /// <summary>
        /// Shows the options as an action sheet on the current page. Dismissing it or choosing the
        /// negative button gives the index after the last option.
        /// </summary>
        public async Task<int> ShowMultiPromptAsync(string message, string[] positiveOptions, string negativeText = null, string title = null)
        {
            var page = Microsoft.Maui.Controls.Application.Current?.Windows.FirstOrDefault()?.Page;
            if (page == null)
            {
                return positiveOptions.Length;
            }

            var choice = await page.DisplayActionSheetAsync(title ?? message, negativeText, null, positiveOptions);
            var index = Array.IndexOf(positiveOptions, choice);
            return index < 0 ? positiveOptions.Length : index;
        }
    }
}
