/*
 * Groups a module's friendly name with its application, bootloader and hardware details. The
 * constructor leaves all four null, so nested fields need a null check before reading.
 */
namespace OneApp.Core.Models.Product.Info;

public class ModuleInfo
{
    public ModuleInfo()
    {
        FriendlyName = default;
        Application = default;
        Hardware = default;
        Bootloader = default;
    }

    public string FriendlyName { get; set; }

    public ApplicationInfo Application { get; set; }

    public BootloaderInfo Bootloader { get; set; }

    public HardwareInfo Hardware { get; set; }
}
