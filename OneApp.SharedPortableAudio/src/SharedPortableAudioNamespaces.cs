// Namespaces that files of the app import without using a type of them. Each import is declared
// here once; a namespace whose name is also used as a plain name in code under its parent is left
// out, since declaring it would hide that name.
namespace OneApp.SharedPortableAudio.Api { }
namespace OneApp.SharedPortableAudio.Api.Audio { }
namespace OneApp.SharedPortableAudio.Api.Bluetooth { }
namespace OneApp.SharedPortableAudio.Api.Bluetooth.Requests { }
namespace OneApp.SharedPortableAudio.Ble.DFU.Protocol { }
namespace OneApp.SharedPortableAudio.Ble.DFU.Protocol.Model { }
namespace OneApp.SharedPortableAudio.Ble.DFU.Protocol.Model.Request { }
namespace OneApp.SharedPortableAudio.Ble.DFU.Protocol.Model.Request.UploadImage { }
namespace OneApp.SharedPortableAudio.Enums { }
namespace OneApp.SharedPortableAudio.Enums.Connection { }
namespace OneApp.SharedPortableAudio.Enums.Managers { }
namespace OneApp.SharedPortableAudio.Enums.Managers.VoiceAssistant { }
namespace OneApp.SharedPortableAudio.Helpers { }
namespace OneApp.SharedPortableAudio.Interfaces.Api { }
namespace OneApp.SharedPortableAudio.Interfaces.Ble { }
namespace OneApp.SharedPortableAudio.Managers.VoiceAssistant { }
namespace OneApp.SharedPortableAudio.Models.Case { }
namespace OneApp.SharedPortableAudio.Product { }
namespace OneApp.SharedPortableAudio.Services.Features.Product { }
