namespace OneApp.Core.Models.Product.Projector;

public class ProjectorSetting
{
    public string? ConnectionType { get; set; }
    public string? ProjectorId { get; set; }
    public ProjectorServerSetting? ServerSetting { get; set; }
}
