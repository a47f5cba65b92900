/*
 * Builds a form with an intro text followed by three labelled inputs: a product selection, an
 * action selection and a free-text comment. Label texts are copied from the model once. Each input
 * takes a model sub-object as its binding context, so the state of the inputs lives in the model
 * rather than in the page. The page keeps no reference to the model after construction.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Account;

namespace OneApp.Pages.Menu.Support;

public class MenuAccountControlFinalizationAddProductPage : ContentArchetype
{
    public MenuAccountControlFinalizationAddProductPage(MenuAccountControlFinalizationAddProductPageModel model) : base(model)
    {
        // Each label's Thickness(SharedDimens.Spacing16, 0) sets that value on the left and right
        // and no margin on the top or bottom.
        Container = new VerticalStackLayout
        {
            Spacing = 0,
            Children =
            {
                new BodyTextView
                {
                    // Read once, since the constructor parameter is not stored; text changes after
                    // this point are not picked up.
                    Text = model.DescriptionText
                },

                new B22Label
                {
                    Text = model.ProductText,
                    Margin = new Thickness(SharedDimens.Spacing16, 0),
                },

                new SelectInput
                {
                    BindingContext = model.SelectedProduct
                },

                new B22Label
                {
                    Text = model.ActionText,
                    Margin = new Thickness(SharedDimens.Spacing16, 0),
                },

                new SelectInput
                {
                    BindingContext = model.SelectedAction
                },

                new B22Label
                {
                    Text = model.CommentText,
                    Margin = new Thickness(SharedDimens.Spacing16, 0),
                },

                new EditorInput
                {
                    BindingContext = model.ProductComment
                }
            }
        };
    }
}
