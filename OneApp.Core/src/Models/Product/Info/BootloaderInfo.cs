/*
 * Bootloader version and optional build date, both null after construction.
 */
using System;

namespace OneApp.Core.Models.Product.Info;

public class BootloaderInfo
{
    public BootloaderInfo()
    {
        Version = default;
        BuildDate = default;
    }

    public string Version { get; set; }

    public DateTime? BuildDate { get; set; }
}
