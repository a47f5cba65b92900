// Namespaces that files of the app import (using lines) but that hold none of the types those files
// use so far; declared here so the imports resolve. Types written later join them in their folders.
namespace OneApp.SharedPlatforms.Device { }
namespace OneApp.SharedPlatforms.Exceptions.Ble { }
namespace OneApp.SharedPlatforms.Interfaces.Networking.Bonjour { }
namespace OneApp.SharedPlatforms.Interfaces.TelveRo { }
namespace OneApp.SharedPlatforms.Models.Devices { }
namespace OneApp.SharedPlatforms.Permissions { }
namespace OneApp.SharedPlatforms.ProductDiscovery { }
namespace OneApp.SharedPlatforms.Providers { }
namespace OneApp.SharedPlatforms.WeChat.Sdk { }
