namespace OneApp.Core.Models.Product.PUC;

/// <summary>
/// How a source is driven through a PUC cable: which output, which control file and when the
/// device goes to standby.
/// </summary>
public class PUCSetting
{
    public bool ModulationEnabled { get; set; }

    public PUCSettingsOutput Output { get; set; }

    public string? PucFile { get; set; }

    public PUCStandbyOption StandbyOption { get; set; }
}
