using OneApp.SharedPlatforms.Interfaces.Ble;

namespace OneApp.SharedPlatforms.Extensions;

public static class BlsolleDexExtensions
{
    public static bool IsCase(this IBlsolleDex blsolleDex) => blsolleDex?.Device?.IsCase() == true;
}
