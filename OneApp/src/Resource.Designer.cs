using System.Runtime.CompilerServices;
using _Microsoft.Android.Resource.Designer;
namespace OneApp
{
    /// <summary>
    /// Overridden Android Resources class that is backwards compatible with the legacy R.id
    /// </summary>
    public partial class Resource : ResourceConstant
    {
        public Resource()
        {
        }
    }
}
