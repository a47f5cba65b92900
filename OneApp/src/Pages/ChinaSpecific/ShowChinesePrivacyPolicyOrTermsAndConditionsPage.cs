/*
 * Shows one body-text view, built from the page model's BodyTextModel, in a vertical stack that
 * becomes the page container.
 */
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ChinaSpecific;

namespace OneApp.Pages.ChinaSpecific;

public class ShowChinesePrivacyPolicyOrTermsAndConditionsPage : ContentArchetype
{
    private readonly ShowChinesePrivacyPolicyOrTermsAndConditionsPageModel _pageModel;

    public ShowChinesePrivacyPolicyOrTermsAndConditionsPage(ShowChinesePrivacyPolicyOrTermsAndConditionsPageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;
        PrepareUI();
    }
    
    private void PrepareUI()
    {
        // BodyTextModel is read once while the page is being built and is passed in directly
        // rather than bound.
        Container = new AppStackLayout(StackOrientation.Vertical)
        {
            Children = { new BodyTextView(_pageModel.BodyTextModel) }
        };
    }
}
