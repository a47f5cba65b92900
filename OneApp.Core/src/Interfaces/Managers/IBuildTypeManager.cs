/*
 * Exposes the current build type and four boolean shortcuts for combinations of build types.
 */
using OneApp.Core.Models.Common;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IBuildTypeManager
    {
        BuildTypes CurrentBuildType { get; }

        /// <summary>
        /// The public modifier is allowed on interface members since C# 8 and changes nothing,
        /// because interface members are public by default.
        /// </summary>
        public bool IsAppCenterOrDebug { get; }
        public bool IsAppCenter { get; }
        public bool IsAppCenterOrLive { get; }
        public bool IsNightlyOrDebug { get; }
    }
}
