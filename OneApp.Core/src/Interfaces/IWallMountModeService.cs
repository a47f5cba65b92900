/*
 * Holds a settable wall-mount mode flag and an initialization step.
 */
namespace OneApp.Core.Interfaces;

public interface IWallMountModeService
{
    bool Enabled { get; set; }
    void Initialize();
}
