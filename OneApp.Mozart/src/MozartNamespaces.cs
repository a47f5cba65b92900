// Namespaces that files of the app import without using a type of them: the product's API models
// these files read stand in OneApp.Mozart (MozartModels.cs), so each import is declared here once.
namespace OneApp.Mozart.Api.Destinations { }
namespace OneApp.Mozart.Api.Extensions { }
namespace OneApp.Mozart.Api.ListeningPosition.Models { }
namespace OneApp.Mozart.Api.Platform { }
namespace OneApp.Mozart.Api.Remote.Models { }
namespace OneApp.Mozart.Api.Setup.Models { }
namespace OneApp.Mozart.Client { }
namespace OneApp.Mozart.Client.Models.Projector { }
namespace OneApp.Mozart.Interfaces { }
namespace OneApp.Mozart.Managers.Extensions { }
namespace OneApp.Mozart.Managers.Sound.Triggering { }
namespace OneApp.Mozart.Models.Configurations { }
namespace OneApp.Mozart.OneAppStrings { }
namespace OneApp.Mozart.Proto { }
