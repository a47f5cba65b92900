// Imported by files of other parts; no type of it is used yet.
namespace OneApp.Logging.Analytics
{
}
