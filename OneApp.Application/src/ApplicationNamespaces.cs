// Namespaces that files of the app import without using a type of them. Each import is declared
// here once.
namespace OneApp.Application.Interfaces.External.Sonos { }
