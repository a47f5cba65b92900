/*
 * Builds a bottom sheet with a bold header, an optional row of images, a description, optional
 * grey meta text and an action button pinned below them. The caller awaits Result and must close
 * the sheet when DismissRequested fires. Pressing the button starts the view model's action,
 * completes Result with true and raises DismissRequested. Labels and button get their text once at
 * construction, so later view model changes are not shown.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Sheets;
using OneApp.Core.Models.Images;
using OneApp.ViewModels.Sheet;

namespace OneApp.Views.Sheet;

public class WeChatSheetView : SheetBase
{
    readonly WeChatSheetViewModel _viewModel;
    readonly VerticalStackLayout _stackView = new ();
    readonly Button _actionButton = new ();
    readonly HorizontalStackLayout _horizontalStackView = new();
    readonly Label _headerLabel = new ();
    readonly Label _descriptionLabel = new ();
    readonly Label _metaLabel = new ();
    /// <summary>
    /// Never recreated, so Result completes at most once per sheet instance; later dismissals leave
    /// the first result.
    /// </summary>
    TaskCompletionSource<bool> _completionSource = new ();
    
    public WeChatSheetView(WeChatSheetViewModel viewModel)
    {
        _viewModel = viewModel;
        InitViews();
        SetupLayout();
    }

    /// <summary>
    /// Completes with true only when the action button is pressed; closing the sheet another way
    /// completes it with false.
    /// </summary>
    public Task<bool> Result => _completionSource.Task;
    
    /// <summary>
    /// Raised only on the button path, after Result is already set; the sheet does not close
    /// itself.
    /// </summary>
    public event EventHandler DismissRequested;
    
    void InitViews()
    {
        Background = new SolidColorBrush(Colors.White);
        _stackView.Spacing = 16;
        _headerLabel.FontAttributes = FontAttributes.Bold;
        _headerLabel.FontSize = 18;
        _stackView.Add(_headerLabel);

        AddImages();
        
        _descriptionLabel.FontSize = 14;
        _descriptionLabel.LineBreakMode = LineBreakMode.WordWrap;
        _stackView.Add(_descriptionLabel);

        // The meta label is added only when MetaText is non-null; its text is still assigned below
        // either way, with no effect when it is absent.
        if (_viewModel.MetaText != null)
        {
            _metaLabel.FontSize = 12;
            _metaLabel.LineBreakMode = LineBreakMode.WordWrap;
            _metaLabel.TextColor = Colors.Gray;
            _stackView.Add(_metaLabel);
        }

        _actionButton.Text = _viewModel.ButtonText;
        _actionButton.BackgroundColor = Colors.Blue;
        _actionButton.TextColor = Colors.White;
        _actionButton.Padding = new Thickness(24, 12);
        _actionButton.CornerRadius = 8;
        _actionButton.Command = new RelayCommand(ClickedButtonAndDismiss);


        _headerLabel.Text = _viewModel.Title;
        _descriptionLabel.Text = _viewModel.Description;
        _metaLabel.Text = _viewModel.MetaText;
    }

    void AddImages()
    {
        // The image row is added only when there is at least one image; each image is fitted into
        // a 64 by 64 box, 24 apart.
        if (_viewModel.Images != null && _viewModel.Images.Count > 0)
        {
            _horizontalStackView.Spacing = 24;
            _horizontalStackView.HorizontalOptions = LayoutOptions.Center;
            foreach (ImageType image in _viewModel.Images)
            {
                var imageView = new CustomImage
                {
                    LocalImage = image,
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 64,
                    WidthRequest = 64
                };
                _horizontalStackView.Add(imageView);
            }

            _stackView.Add(_horizontalStackView);
        }
    }

    void SetupLayout()
    {
        // The star row takes the remaining height, keeping the auto-sized button at the bottom.
        var grid = new Grid
        {
            RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                },
            Padding = new Thickness(16)
        };

        grid.Add(_stackView, 0, 0);
        grid.Add(_actionButton, 0, 1);
        
        this.Content = grid;
    }
    
    void Dismiss()
    {
            _completionSource.TrySetResult(true);
            DismissRequested?.Invoke(this, EventArgs.Empty);
    }
    
    void ClickedButtonAndDismiss()
    {
        // The call is not awaited, so the sheet dismisses immediately rather than after the action
        // finishes.
        _viewModel.PerformWeChatAsync();
        Dismiss();
    }


    public override void Opened()
    {
    }

    public override void Closed(bool isCancelled)
    {
        // Any close, including a cancelled one, tries to set false; isCancelled is not used.
        _completionSource.TrySetResult(false);
    }
}
