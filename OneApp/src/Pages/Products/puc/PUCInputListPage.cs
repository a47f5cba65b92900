/*
 * Builds a list page of radio action cells. Its header is a wrapping subtitle label bound by name
 * to Subtitle.
 */
using System;
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.PUC;

namespace OneApp.Pages.Products.puc;

public class PUCInputListPage : ListArchetype
{
    readonly PUCInputListPageModel _pageModel;

    public PUCInputListPage(PUCInputListPageModel pageModel) : base(pageModel)
    {
        PrepareUIElements();
    }

    public override Type ActionViewType => typeof(RadioActionCell);

    void PrepareUIElements()
    {
        var subtitleLabel = new B11Label
        {
            Margin = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing8),
            MaxLines = 0
        };

        // nameof needs only the member name, not a value, so this yields the string "Subtitle",
        // which is resolved against the label's binding context at run time.
        subtitleLabel.SetBinding(Label.TextProperty, nameof(_pageModel.Subtitle));

        AddToHeader(subtitleLabel);
    }
}
