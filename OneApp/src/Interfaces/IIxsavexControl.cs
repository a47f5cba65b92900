/*
 * Exposes a canvas model, enable flags, and hooks that raise Z and dot-position changes.
 */
using OneApp.Views.Ixsavex;

namespace OneApp.Interfaces;

public interface IIxsavexControl
{
    bool PinchEnabled { get; }

    bool IxsavexEnabled { get; }

    IxsaVexCanvasModel Model { get; }

    void RaiseZChanged();
    void RaiseDotPositionChanged();
}
