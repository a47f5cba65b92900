namespace OneApp.Views.Player.SourceTypes;

/// <summary>
/// Source shown in the player header by its name alone.
/// </summary>
public class SourceDefaultView : SourceIconWithTextBaseView
{
    public SourceDefaultView(string text) : base(null, text)
    {
    }
}
