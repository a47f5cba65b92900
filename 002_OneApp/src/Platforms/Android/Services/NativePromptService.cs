using OneApp.Core.Interfaces.Managers;

namespace OneApp.Platforms.Android.Services
{
    internal partial class NativePromptService : INativePromptService
    {
    }
}
