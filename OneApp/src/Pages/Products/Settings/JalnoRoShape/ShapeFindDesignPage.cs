/*
 * Shows fixed find-design instructions above a form field for the page model's DesignIDEntry,
 * stacked without spacing as the page container.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.JalnoRoShape;
using OneApp.Strings;

namespace OneApp.Pages.Products.Settings.JalnoRoShape;

public class ShapeFindDesignPage : FixedArchetype
{
    private readonly ShapeFindDesignPageModel _pageModel;

    public ShapeFindDesignPage(ShapeFindDesignPageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;

        SetupDesign();
    }

    private void SetupDesign()
    {
        // The form field's BindingContext is assigned once here, so later replacing DesignIDEntry
        // on the page model does not reach the field.
        var stackLayout = new StackLayout
        {
            Spacing = 0,
            Children =
            {
                new BodyTextView { Text = FeatureResources.ShapeFindDesignInstructions },
                new FormFieldView { BindingContext = _pageModel.DesignIDEntry }
            }
        };

        Container = stackLayout;
    }
}
