/*
 * Builds a tappable list row for a speaker: a 64-unit-high grid of five columns and two rows, with
 * a 56-unit product image on the left, a title and subtitle beside it, and two value labels at the
 * right. Every label and image property is bound by name to the BindingContext. A tap runs the
 * command held by a SpeakerCellViewModel context.
 */
using System.Diagnostics;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.ViewModels.Product.ListeningPosition;

namespace OneApp.Views.ListItems.Actions;

public class SpeakerCell : ActionCellBase
{
    public SpeakerCell()
    {
        // Defines the grid that SetupTextViews fills; the column indices used there refer to these
        // five columns.
        SetupContainer();
        SetupTextViews();

        var tapGestureRecognizer = new TapGestureRecognizer();
        tapGestureRecognizer.Command = new RelayCommand(SpeakerCellTapped);
        GestureRecognizers.Add(tapGestureRecognizer);
    }

    /// <summary>
    /// Ignores taps unless the context is a SpeakerCellViewModel and the cell is enabled. It then
    /// flashes the cell to half opacity and back over 250 ms, and runs the command only after that
    /// fade finishes. When the command is null or refuses, nothing runs except a debugger break if
    /// one is attached.
    /// </summary>
    private async void SpeakerCellTapped()
    {
        if (BindingContext is not SpeakerCellViewModel viewModel)
        {
            return;
        }

        if (!IsEnabled)
        {
            return;
        }

        await this.FadeTo(0.5, 0);
        await this.FadeTo(1, 250);

        if (viewModel.Command?.CanExecute(viewModel) == true)
        {
            viewModel.Command.Execute(viewModel);
        }
        else if (Debugger.IsAttached)
        {
            Debugger.Break();
        }
    }

    private void SetupTextViews()
    {
        var titleLabel = new B12Label() { VerticalOptions = LayoutOptions.End, Margin = new Thickness(SharedDimens.Spacing16, 0, 0, 0) };
        titleLabel.SetBinding(Label.TextProperty, "Title");
        // This range form takes exclusive end indices, so the title covers columns 1 and 2 of row
        // 0; the subtitle below does the same in row 1.
        this.Add(titleLabel, 1, 3, 0, 1);

        var subTileLabel = new B21Label() { Margin = new Thickness(SharedDimens.Spacing16, 0, 0, 0) };
        subTileLabel.SetBinding(Label.TextProperty, "SubTitle");
        this.Add(subTileLabel, 1, 3, 1, 2);

        var firstValueLabel = new B21Label();
        firstValueLabel.SetBinding(Label.TextProperty, "FirstValue");
        // Both value labels sit in row 1: this one in column 3, which sizes to its text, and the
        // next in column 4, which is fixed at 75.
        this.Add(firstValueLabel, 3, 1);

        var secondValueLabel = new B21Label() { HorizontalTextAlignment = TextAlignment.End, Margin = new Thickness(0, 0, SharedDimens.Spacing16, 0) };
        secondValueLabel.SetBinding(Label.TextProperty, "SecondValue");
        this.Add(secondValueLabel, 4, 1);

        var image = new CustomImage()
        {
            HeightRequest = 56,
            WidthRequest = 56,
            Margin = new Thickness(4, 4, 8, 4),
        };
        image.SetBinding(CustomImage.ExternalSpeakerAsStringProperty, "AssetName");
        image.SetBinding(CustomImage.ProductImageProperty, "InternalImageType");
        image.SetBinding(CustomImage.ProductInfoProperty, "ProductInfo");
        image.SetBinding(CustomImage.ProductTypeProperty, "ProductType");
        // Spans both rows of column 0, whose Auto width comes from this image's 56 plus 12 of
        // horizontal margin, giving 68.
        this.AddWithSpan(image, 0, 0, 2, 2);
    }

    private void SetupContainer()
    {
        RowSpacing = SharedDimens.Spacing4;
        ColumnSpacing = 0;
        HeightRequest = 64;

        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Auto },
            new ColumnDefinition { Width = SharedDimens.Spacing16 },
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Auto },
            new ColumnDefinition { Width = 75 },
        };

        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = GridLength.Star },
            new RowDefinition { Height = GridLength.Star },
        };
    }
}
