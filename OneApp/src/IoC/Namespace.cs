// Imported by files of the app.
namespace OneApp.IoC
{
}
