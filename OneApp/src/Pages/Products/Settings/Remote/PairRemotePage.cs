/*
 * Builds the pairing page on the image-content base from a zero-spacing stack holding a body view
 * and a description view. Both views bind by property name to the page model's members, and the
 * body's visibility follows ShowBodyText. nameof yields only the bare property name, such as
 * "BodyText", which is resolved against the binding context.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.Remote;

namespace OneApp.Pages.Products.Settings.Remote;

public class PairRemotePage : ImageContentArchetype
{
    readonly PairRemotePageModel _pageModel;
    OneApp.Controls.Views.Text.BodyTextView _body = new OneApp.Controls.Views.Text.BodyTextView();
    OneApp.Controls.Views.Text.DescriptionView _description = new OneApp.Controls.Views.Text.DescriptionView();

    public PairRemotePage(PairRemotePageModel pageModel) : base(pageModel, true)
    {
        _pageModel = pageModel;
        SetupBodyContainer();
    }

    void SetupBodyContainer()
    {
        var container = new StackLayout
        {
            Spacing = 0
        };
        _body.SetBinding(OneApp.Controls.Views.Text.BodyTextView.TextProperty, nameof(_pageModel.BodyText));
        _body.SetBinding(Label.IsVisibleProperty, nameof(_pageModel.ShowBodyText));
        _description.SetBinding(Label.TextProperty, nameof(_pageModel.DescriptionText));
        container.Add(_body);
        container.Add(_description);
        Container = container;
    }
}
