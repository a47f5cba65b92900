/*
 * Exposes the static build-type flags through an injectable interface. Each value is read once,
 * when the instance is created.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;

namespace OneApp.Managers
{
    public class BuildTypeManager : IBuildTypeManager
    {
        #region Public Properties
        public BuildTypes CurrentBuildType { get; } = StaticBuildTypeManager.CurrentBuildType;
        /// <summary>
        /// The AppCenter property names map to StaticBuildTypeManager's Internal flags.
        /// </summary>
        public bool IsAppCenterOrDebug { get; } = StaticBuildTypeManager.IsInternalOrDebug;
        public bool IsAppCenter { get; } = StaticBuildTypeManager.IsInternal;
        public bool IsAppCenterOrLive { get; } = StaticBuildTypeManager.IsInternalOrLive;
        public bool IsNightlyOrDebug { get; } = StaticBuildTypeManager.IsNightlyOrDebug;
        #endregion
    }
}
