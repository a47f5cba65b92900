using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using Microsoft.Maui.Controls;
using Microsoft.Maui;
using OneApp.PageModels.Products.Settings;

namespace OneApp.Pages.Products.Settings;

/// <summary>
/// Screen for entering a free-text reason when removing a product; it uses the fixed archetype
/// instead of the content one.
/// </summary>
public class RemoveProductReasonPage : FixedArchetype
{
    private readonly StackLayout _rootStack = new();

    private RemoveProductReasonPageModel _pageModel;

    public RemoveProductReasonPage(RemoveProductReasonPageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;
        SetupUIElements();
    }

    private void SetupUIElements()
    {
        AddFooter();
        // Container is set after the form field is added, so the stack is complete when it is
        // handed over.
        Container = _rootStack;
    }

    private void AddFooter()
    {
        var formFieldView = new FormFieldView();
        // The form field takes its BindingContext from EditorFormField, so input and validation
        // state live in that view model.
        formFieldView.BindingContext = _pageModel.EditorFormField;
        _rootStack.Children.Add(formFieldView);
    }
}
