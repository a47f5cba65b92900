/*
 * Lists the model's ControlScreenItems in a bindable StackLayout inside a ScrollView, with an
 * optional footer text and footer image below and an info icon placed in the sheet's action views.
 * Selection works as a single choice: every SelectableAnimationCellViewModel gets a ParentCommand
 * that calls OnCellSelected, which recomputes IsSelected for all items from the tapped parameter.
 * Tapping the info icon starts dismissal and runs the model's InfoCommand.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Extensions;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Styles;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.SelectableCells.DataTemplates;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Controls.Views.Sheets;

public class HeroAnimationListSheet : HeroSheetBase
{
    private readonly HeroAnimationListSheetModel? _model;
    private readonly StackLayout _contentStack = new StackLayout();

    public HeroAnimationListSheet(HeroAnimationListSheetModel model)
    {
        _model = model;
        Title = _model.Title;
        PrepareUIElements();
    }

    public override void Closed(bool isCancelled)
    {
    }

    public override void Opened()
    {
    }

    private void PrepareUIElements()
    {
        Content = new ScrollView
        {
            Content = _contentStack
        };
        GenerateCells();
        SetFooterIfExpected();
        CreateInfoIcon();
    }

    private void GenerateCells()
    {
        var listStackLayout = new StackLayout
        {
            Spacing = 8,
            Margin = new Thickness(16, 0)
        };

        _contentStack.Children.Add(listStackLayout);

        // The selector picks a cell template per item, and SetItemsSource creates one child view
        // for each item of ControlScreenItems.
        BindableLayout.SetItemTemplateSelector(
            listStackLayout, new SelectableCellDataTemplateSelector()
        );

        BindableLayout.SetItemsSource(
            listStackLayout, _model?.ControlScreenItems
        );

        // Only animation cells receive the command; other items can still be deselected by
        // OnCellSelected but never trigger it.
        _model?.ControlScreenItems
            ?.OfType<SelectableAnimationCellViewModel>()
            .ForEach(x => x.ParentCommand = new RelayCommand<string>(OnCellSelected));

    }

    private void OnCellSelected(string? selected)
    {
        // Every item is recomputed, not only the tapped one. With parameters "a", "b" and "c" and
        // selected "b", only the second ends selected, and items with a null CommandParameter
        // always end unselected.
        _model?.ControlScreenItems?.ForEach(
            x => x.IsSelected = x.CommandParameter?.Equals(selected) == true
        );
    }

    private void SetFooterIfExpected()
    {
        // Footer text and footer image are independent. When both are set, the label is added
        // first and so sits above the image.
        if (_model.FooterText is { } footerText)
        {
            var footerLabel = new B21Label
            {
                Text = footerText,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = SharedDimens.Spacing40,
                Margin = new Thickness(SharedDimens.Spacing8, 0),
                TextColor = RalvinexColors.MetaGrey
            };

            _contentStack.Children.Add(footerLabel);
        }

        if (_model.Footer is { } footer)
        {
            var image = new CustomImage
            {
                LocalImage = footer,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 8),
                HeightRequest = 40
            };

            _contentStack.Children.Add(image);
        }
    }

    private void CreateInfoIcon()
    {
        var infoIcon = new FontImageView
        {
            FontImage = FontImageEnum.information_i,
            ClickCommand = new RelayCommand(InfoSelected),
            Margin = new Thickness(0,0,16,0),
            TextColor = RalvinexColors.MetaGrey,
            FontSize = 20
        };

        // Assigning a new list makes the icon the sheet's only action view.
        ActionViews = new List<View>() { infoIcon };
    }

    private void InfoSelected()
    {
        // Dismissal is started without waiting for it, so InfoCommand runs while the sheet is
        // still closing.
        BackgroundTask.RunNonBlocking(RequestDismissFromSheetAsync());
        _model.InfoCommand?.TryExecute();

    }
}
