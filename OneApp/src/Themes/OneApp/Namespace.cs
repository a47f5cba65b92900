// Imported by files of the app; no type of it is used yet.
namespace OneApp.Themes.OneApp
{
}
