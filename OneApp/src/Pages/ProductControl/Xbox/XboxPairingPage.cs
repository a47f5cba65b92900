/*
 * Builds the body of an image-and-content page for pairing, with a text view bound to BodyText
 * followed by a warning view with a warning icon. The warning's text comes from WiredWarningText,
 * and the warning is visible only while the page model's IsEnabled is false.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Common;
using OneApp.Controls.Interfaces.Views.Text;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductControl.Xbox;

namespace OneApp.Pages.ProductControl.Xbox;

public class XboxPairingPage : ImageContentArchetype
{
    private readonly XboxPairingPageModel _pageModel; 

    public XboxPairingPage(XboxPairingPageModel pageModel) : base(pageModel, true)
    {
        _pageModel = pageModel;
        SetupBody();
    }

    private void SetupBody()
    {
        var layout = new StackLayout
        {
            Spacing = 0
        };

        var textView = new BodyTextView();
        textView.SetBinding(BodyTextView.TextProperty, nameof(_pageModel.BodyText));

        var invertedBoolConverter = new InvertedBoolConverter();
        var warningView = new WarningView()
        {
            Image =
            {
                LocalImage = ImageType.Warning
            }
        };
        warningView.Label.SetBinding(Label.TextProperty, nameof(_pageModel.WiredWarningText));
        // The inverted converter shows the warning whenever IsEnabled is false and hides it when
        // IsEnabled is true.
        warningView.SetBinding(IsVisibleProperty, nameof(_pageModel.IsEnabled), converter: invertedBoolConverter);

        layout.Children.Add(textView);
        layout.Children.Add(warningView);

        Container = layout;
    }
}
