using OneApp.Controls.Converters;
using OneApp.Controls.ViewModels.Text;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Images;
using OneApp.Styles;
using Element = OneApp.Controls.ViewModels.Text.InformationTextViewModel.Element;

namespace OneApp.Controls.Views.Text;

/// <summary>
/// An optional icon beside a title with optional details under it. The details hide while the
/// view model is collapsed or has none. A tap on the icon, the title or the details runs the view
/// model's ClickCommand with the element tapped.
/// </summary>
public class InformationTextView : Grid
{
    private readonly InformationTextViewModel _viewModel;

    public InformationTextView(InformationTextViewModel viewModel)
    {
        BindingContext = _viewModel = viewModel;
        ColumnSpacing = 12;
        RowSpacing = 4;
        Margin = new Thickness(16, 8);
        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Auto },
            new ColumnDefinition { Width = GridLength.Star },
        };
        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = GridLength.Auto },
            new RowDefinition { Height = GridLength.Auto },
        };

        var image = new CustomImage { WidthRequest = 24, HeightRequest = 24, VerticalOptions = LayoutOptions.Start };
        image.SetBinding(CustomImage.LocalImageProperty, nameof(InformationTextViewModel.Image));
        image.IsVisible = viewModel.Image != ImageType.None;
        AddTap(image, Element.Image);
        this.Add(image, 0, 0);

        var title = new B11Label { MaxLines = 0, TextColor = RalvinexColors.RalvinexBlack };
        title.SetBinding(Label.FormattedTextProperty, nameof(InformationTextViewModel.FormattedTitle), converter: new FormattedStringConverter());
        AddTap(title, Element.Title);
        this.Add(title, 1, 0);

        var details = new B21Label { MaxLines = 0, TextColor = RalvinexColors.MetaGrey };
        details.SetBinding(Label.FormattedTextProperty, nameof(InformationTextViewModel.FormattedDetails), converter: new FormattedStringConverter());
        AddTap(details, Element.Details);
        this.Add(details, 1, 1);

        viewModel.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName is nameof(InformationTextViewModel.IsCollapsed) or nameof(InformationTextViewModel.FormattedDetails))
            {
                UpdateDetailsVisibility(details);
            }
            else if (e.PropertyName == nameof(InformationTextViewModel.Image))
            {
                image.IsVisible = viewModel.Image != ImageType.None;
            }
        };
        UpdateDetailsVisibility(details);
    }

    private void UpdateDetailsVisibility(View details)
        => details.IsVisible = !_viewModel.IsCollapsed && _viewModel.FormattedDetails != null;

    private void AddTap(View view, Element element)
    {
        var tap = new TapGestureRecognizer();
        tap.Tapped += (_, _) =>
        {
            if (_viewModel.ClickCommand?.CanExecute(element) == true)
            {
                _viewModel.ClickCommand.Execute(element);
            }
        };
        view.GestureRecognizers.Add(tap);
    }
}
