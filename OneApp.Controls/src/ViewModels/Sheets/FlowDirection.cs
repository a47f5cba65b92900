namespace OneApp.Controls.ViewModels.Sheets;

/// <summary>
/// The sheets' own direction type; callers name it only through a using alias that keeps it apart
/// from MAUI's FlowDirection, and read no member of it.
/// </summary>
public enum FlowDirection
{
}
