/*
 * Phases of advanced room compensation, in declaration order from Idle through Preparing, Running
 * and Optimizing to Done. The default value is Idle.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models;
using OneApp.Core;
using OneApp.Core.Enums.ProductControl;
using OneApp.Core.Models.Enum;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Interfaces;
using OneApp.Utilities;

namespace OneApp.PageModels.Products.Settings.ListeningPosition;

public enum AdvancedRoomCompState
{
    Idle,
    Preparing,
    Running,
    Optimizing,
    Done
}
