/*
 * Creates action-cell views from their view models and wraps views in ContentView containers. All
 * wrapping overloads funnel into the callback version. That version logs any exception from
 * creating or assigning the view and still returns a container, left empty on failure.
 */
using System;
using Microsoft.Maui.Controls;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Core.Models.Product;
using OneApp.Logging;

namespace OneApp.Controls.Extensions;

public static class ActionCellExtensions
{
    public static ActionCellBase CreateActionCellView<TViewModel>(this TViewModel cellViewModel) where TViewModel : ActionCellBaseViewModel
    {
        // Arms are tested top to bottom, so a view model matching several patterns gets the first
        // listed view. The status arm matches only the ProductInfo form of the generic.
        return cellViewModel switch
        {
            StatusActionCellViewModel<ProductInfo> vm => new StatusActionCell(vm),
            CheckboxActionCellViewModel vm => new CheckboxActionCell(vm),
            CommandActionCellViewModel vm => new CommandActionCell(vm),
            InfoActionCellViewModel vm => new InfoActionCell(vm),
            ValueSwitchActionCellViewModel vm => new ValueSwitchActionCell(vm),
            SwitchWithDescriptionActionCellViewModel vm => new SwitchWithDescriptionActionCell(vm),
            SwitchActionCellViewModel vm => new SwitchActionCell(vm),
            CheckMarkRadioActionCellViewModel vm => new CheckMarkRadioActionCell(vm),
            RadioActionCellViewModel vm => new RadioActionCell(vm),
            LocationActionCellViewModel vm => new LocationCell(vm),
            DiagnosticActionCellViewModel vm => new DiagnosticActionCell(vm),
            _ => new InfoActionCell()
        };
    }

     /// <summary>
     /// The callback only hands back the existing cell, so the try block mainly guards the Content
     /// assignment.
     /// </summary>
     public static ContentView CreateViewCell<TCell>(this TCell cell, ILogger logger) where TCell : ActionCellBase
    {
        return CreateViewCell(() => cell, logger);
    }

    /// <summary>
    /// TCell has no constraint here. A type without a parameterless constructor, or one that is not
    /// a View, fails inside the try block and is logged.
    /// </summary>
    public static ContentView CreateViewCell<TCell>(ILogger logger)
    {
        return CreateViewCell(typeof(TCell), logger);
    }

    public static ContentView CreateViewCell(this Type type, ILogger logger)
    {
        // Activator needs a public parameterless constructor; the cast to View throws for other
        // types. Both failures are caught by the overload below.
        return CreateViewCell(() => (View)Activator.CreateInstance(type), logger);
    }

    public static ContentView CreateViewCell(Func<View> callback, ILogger logger)
    {
        // The container is created before the try block so that a failed creation still returns a
        // non-null view.
        ContentView contentView = new ContentView();

        try
        {
            contentView.Content = callback.Invoke();

        }
        catch (Exception ex)
        {
            // After logging, the exception is not rethrown, so callers cannot detect the failure
            // except through the empty Content.
            logger.Error(ex, "Failed creating view cell");
        }

        return contentView;
    }
}
