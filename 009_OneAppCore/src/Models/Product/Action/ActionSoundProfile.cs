namespace OneApp.Core.Models.Product.Action;

public class ActionSoundProfile
{
    public string? Directivity { get; set; }
}
