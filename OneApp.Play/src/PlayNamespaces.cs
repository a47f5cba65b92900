// Namespaces that files of the app import without using a type of them. Each import is declared
// here once; a namespace whose name is also used as a plain name in code under its parent is left
// out, since declaring it would hide that name.
namespace OneApp.Play.Generic { }
namespace OneApp.Play.Generic.Models { }
namespace OneApp.Play.Generic.Models.Product { }
namespace OneApp.Play.Strings { }
namespace OneApp.Play.Threading { }
namespace OneApp.Play.Threading.Extensions { }
