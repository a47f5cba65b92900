/*
 * Shows the send-us-a-message form: a bound page description followed by form fields for choosing
 * a product, choosing a category and writing the question. Each form field takes one model object
 * as its binding context.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Support;

namespace OneApp.Pages.Menu.Support;

public class MenuSendUsAMessagePage : ContentArchetype
{
    private readonly MenuSendUsAMessagePageModel _pageModel;

    public MenuSendUsAMessagePage(MenuSendUsAMessagePageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;
        SetupUI();
    }

    private void SetupUI()
    {
        var mainLayout = new StackLayout()
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.Fill
            };
        // Container holds the same layout instance that receives the children afterwards.
        Container = mainLayout;
        
        var bodyTextView = new BodyTextView();
        // The description is bound through the inherited context, unlike the form fields, which
        // each get their own context.
        bodyTextView.SetBinding(BodyTextView.TextProperty, "PageDescription");
        mainLayout.Children.Add(bodyTextView);

        var productSelectView = new FormFieldView()
            {
                BindingContext = _pageModel.ProductSelect
            };
        mainLayout.Children.Add(productSelectView);

        var categorySelectView = new FormFieldView()
            {
                BindingContext = _pageModel.CategorySelect
            };
        mainLayout.Children.Add(categorySelectView);
        
        var questionEditorView = new FormFieldView()
            {
                BindingContext = _pageModel.QuestionEditor
            };
        mainLayout.Children.Add(questionEditorView);
    }
}
