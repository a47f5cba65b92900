namespace OneApp.Core.Models.Product.Projector;

/// <summary>
/// How a product talks to the projector it drives: the connection, the projector model and the
/// server it goes through.
/// </summary>
public class ProjectorSetting
{
    public string? ConnectionType { get; set; }

    public string? ProjectorId { get; set; }

    public ProjectorServerSetting? ServerSetting { get; set; }
}
