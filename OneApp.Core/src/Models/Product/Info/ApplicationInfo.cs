/*
 * Holds a version, an optional build date and a Vcs string; the constructor sets each to null.
 */
using System;

namespace OneApp.Core.Models.Product.Info;

public class ApplicationInfo
{
    public ApplicationInfo()
    {
        Version = default;
        BuildDate = default;
        Vcs = default;
    }

    public string Version { get; set; }

    public DateTime? BuildDate { get; set; }

    public string Vcs { get; set; }
}
