using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

namespace OneApp.Views.ProductSetup.SoftwareUpdate;

/// <summary>
/// Critical update screen shown during first-time setup, with a description and release notes.
/// </summary>
public class PortableProductCriticalUpdateFTSPage : ImageContentArchetype
{
    private readonly PortableProductCriticalUpdateFTSViewModel _pageModel;
   
    public PortableProductCriticalUpdateFTSPage(PortableProductCriticalUpdateFTSViewModel pageModel) : base(pageModel, true)
    {
        _pageModel = pageModel;
        SetupUi();
    }
    
    private void SetupUi()
    {
        var contentWrapper = new AppStackLayout();
        var bodyText = new BodyTextView();
        // Bound by name against the page model, which the base sets as binding context.
        bodyText.SetBinding(BodyTextView.TextProperty, new Binding(nameof(_pageModel.DescriptionText)));
        contentWrapper.Children.Add(bodyText);
        
        var releaseNotesView = new SoftwareReleaseNotesView(_pageModel.ReleaseContentViewModel)
        {
            Margin = new Thickness(8, 16, 8, 4)
        };

        contentWrapper.Children.Add(releaseNotesView);

        Container = contentWrapper;
    }
}
