/*
 * States a developer diagnostic tile can show: value levels or triggered status.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using OneApp.Core.Extensions;

namespace OneApp.PageModels.Products.Settings.Developer;

public enum DiagnosticTileStateEnum
{
    HighValue,
    MediumValue,
    LowValue,
    Triggered,
    NotTriggered,
}
