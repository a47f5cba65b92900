// Imported by files of other parts; no type of it is used yet.
namespace OneApp.Zenith.Controls.ViewModels.Buttons
{
}
