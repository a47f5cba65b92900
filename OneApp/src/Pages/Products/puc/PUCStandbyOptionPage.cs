/*
 * Shows a list page headed by a padded subtitle label whose text is bound by name to Subtitle.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.PUC;

namespace OneApp.Pages.Products.puc;

public class PUCStandbyOptionPage : ListArchetype
{
    readonly PUCStandbyOptionPageModel _pageModel;

    public PUCStandbyOptionPage(PUCStandbyOptionPageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;
        PrepareUIElements();
    }

    /// <summary>
    /// Unlike the input list page, this page does not override ActionViewType, so the row view type
    /// is left to the base class.
    /// </summary>
    void PrepareUIElements()
    {
        var subtitleLabel = new B11Label
        {
            Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing8),
            MaxLines = 0
        };

        subtitleLabel.SetBinding(Label.TextProperty, nameof(_pageModel.Subtitle));

        AddToHeader(subtitleLabel);
    }
}
