/*
 * A tappable row is built from a rounded grey Border holding a four-column Grid: an optional left
 * icon, a title over an optional subtitle, a small red notification dot and an optional right
 * icon. Each bindable property has a change callback that pushes its value into the matching child
 * view. The constructor runs every one of those callbacks once, so the children show the defaults
 * before any binding fires. Taps go through a TapGestureRecognizer that raises Clicked only while
 * IsEnabled is true, and turning IsEnabled off dims the text and icons to half opacity.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Images;
using OneApp.Styles;

namespace OneApp.Controls.Views.Buttons;

public class MultiLineButton : ContentView
{
    private readonly B11Label _titleLabel;
    private readonly H3Label _subtitleLabel;
    private readonly CustomImage _leftImage;
    /// <summary>
    /// Despite the name this is a Border, not an image: an 8x8 box with corner radius 4, filled
    /// red, which draws as a dot.
    /// </summary>
    private readonly Border _notificationImage;
    private readonly CustomImage _rightImage;
    private readonly Grid _mainGrid;
    private readonly Border _border;

    /// <summary>
    /// Every property below uses TwoWay binding and a callback that casts the bindable to
    /// MultiLineButton and refreshes only the child it affects.
    /// </summary>
    public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(
        nameof(TitleText), typeof(string), typeof(MultiLineButton), string.Empty, BindingMode.TwoWay,
        propertyChanged: (b, _, _) => ((MultiLineButton)b).UpdateTitleText());

    public static readonly BindableProperty SubtitleTextProperty = BindableProperty.Create(
        nameof(SubtitleText), typeof(string), typeof(MultiLineButton), string.Empty, BindingMode.TwoWay,
        propertyChanged: (b, _, _) => ((MultiLineButton)b).UpdateSubtitleText());

    public static readonly BindableProperty TitleTextColorProperty = BindableProperty.Create(
        nameof(TitleTextColor), typeof(Color), typeof(MultiLineButton), Colors.Black, BindingMode.TwoWay,
        propertyChanged: (b, _, _) => ((MultiLineButton)b).UpdateTitleTextColor());

    public static readonly BindableProperty SubtitleTextColorProperty = BindableProperty.Create(
        nameof(SubtitleTextColor), typeof(Color), typeof(MultiLineButton), Colors.Gray, BindingMode.TwoWay,
        propertyChanged: (b, _, _) => ((MultiLineButton)b).UpdateSubtitleTextColor());

    public static readonly BindableProperty HasNotificationProperty = BindableProperty.Create(
        nameof(HasNotification), typeof(bool), typeof(MultiLineButton), false, BindingMode.TwoWay,
        propertyChanged: (b, _, _) => ((MultiLineButton)b).UpdateNotificationVisibility());

    /// <summary>
    /// The default is null; UpdateLeftImage hides the icon when the CustomImage ends up with no
    /// Source.
    /// </summary>
    public static readonly BindableProperty LeftImageSourceProperty = BindableProperty.Create(
        nameof(LeftImageSource), typeof(ImageType), typeof(MultiLineButton), null, BindingMode.TwoWay,
        propertyChanged: (b, _, _) => ((MultiLineButton)b).UpdateLeftImage());

    public static readonly BindableProperty RightImageSourceProperty = BindableProperty.Create(
        nameof(RightImageSource), typeof(ImageType), typeof(MultiLineButton), null, BindingMode.TwoWay,
        propertyChanged: (b, _, _) => ((MultiLineButton)b).UpdateRightImage());

    /// <summary>
    /// This recolors both labels and replaces whatever TitleTextColor and SubtitleTextColor set, so
    /// the last of these callbacks to run decides the text color.
    /// </summary>
    public static readonly BindableProperty IsDarkModeProperty = BindableProperty.Create(
        nameof(IsDarkMode), typeof(bool), typeof(MultiLineButton), false, BindingMode.TwoWay,
        propertyChanged: (b, _, _) => ((MultiLineButton)b).UpdateDarkMode());

    /// <summary>
    /// The default of 1 matches the MaxLines the constructor gives the title label.
    /// </summary>
    public static readonly BindableProperty TitleLinesProperty = BindableProperty.Create(
        nameof(TitleLines), typeof(int), typeof(MultiLineButton), 1, BindingMode.TwoWay,
        propertyChanged: (b, _, _) => ((MultiLineButton)b).UpdateTitleLines());

    public static readonly BindableProperty MaxSubtitleLinesProperty = BindableProperty.Create(
          nameof(MaxSubtitleLines), typeof(int), typeof(MultiLineButton), 1, BindingMode.TwoWay,
          propertyChanged: (b, _, _) => ((MultiLineButton)b).UpdateMaxSubtitleLines());

    public string TitleText
    {
        get => (string)GetValue(TitleTextProperty);
        set => SetValue(TitleTextProperty, value);
    }

    public string SubtitleText
    {
        get => (string)GetValue(SubtitleTextProperty);
        set => SetValue(SubtitleTextProperty, value);
    }

    public Color TitleTextColor
    {
        get => (Color)GetValue(TitleTextColorProperty);
        set => SetValue(TitleTextColorProperty, value);
    }

    public Color SubtitleTextColor
    {
        get => (Color)GetValue(SubtitleTextColorProperty);
        set => SetValue(SubtitleTextColorProperty, value);
    }

    public bool HasNotification
    {
        get => (bool)GetValue(HasNotificationProperty);
        set => SetValue(HasNotificationProperty, value);
    }

    public ImageType LeftImageSource
    {
        get => (ImageType)GetValue(LeftImageSourceProperty);
        set => SetValue(LeftImageSourceProperty, value);
    }

    public ImageType RightImageSource
    {
        get => (ImageType)GetValue(RightImageSourceProperty);
        set => SetValue(RightImageSourceProperty, value);
    }

    public bool IsDarkMode
    {
        get => (bool)GetValue(IsDarkModeProperty);
        set => SetValue(IsDarkModeProperty, value);
    }

    public int TitleLines
    {
        get => (int)GetValue(TitleLinesProperty);
        set => SetValue(TitleLinesProperty, value);
    }

    public int MaxSubtitleLines
    {
        get => (int)GetValue(MaxSubtitleLinesProperty);
        set => SetValue(MaxSubtitleLinesProperty, value);
    }

    /// <summary>
    /// Raised by OnClicked with this as the sender and EventArgs.Empty.
    /// </summary>
    public event EventHandler Clicked;

    public MultiLineButton()
    {
        _border = new Border
        {
            BackgroundColor = RalvinexColors.ActionGrey,
            StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 4 },
            Margin = new Thickness(8,4)
        };

        // The Star column takes the width the three Auto columns leave, so the text is truncated
        // rather than pushing the dot or right icon off the row.
        _mainGrid = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Auto }
            },
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto }
            },
            Padding = new Microsoft.Maui.Thickness(SharedDimens.Spacing16, 0)
        };

        _border.Content = _mainGrid;

        _leftImage = new CustomImage
        {
            WidthRequest = 24,
            HeightRequest = 24,
            IsVisible = false
        };

        Grid.SetColumn(_leftImage, 0);
        Grid.SetRow(_leftImage, 0);
        Grid.SetRowSpan(_leftImage, 2);

        // Centering keeps the title alone, or the title with the subtitle, vertically in the
        // middle of the row.
        var textStack = new VerticalStackLayout
        {
            VerticalOptions = LayoutOptions.Center,
            Spacing = 2
        };

        _titleLabel = new B11Label
        {
            LineBreakMode = LineBreakMode.TailTruncation,
            MaxLines = 1,
        };

        // The subtitle starts hidden; UpdateSubtitleText shows it only when SubtitleText has
        // non-whitespace content.
        _subtitleLabel = new H3Label
        {
            LineBreakMode = LineBreakMode.TailTruncation,
            MaxLines = 1,
            IsVisible = false,
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
        };

        textStack.Add(_titleLabel);
        textStack.Add(_subtitleLabel);

        Grid.SetColumn(textStack, 1);
        Grid.SetRow(textStack, 0);


        _notificationImage = new Border
        {
            WidthRequest = 8,
            HeightRequest = 8,
            StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 4 },
            BackgroundColor = RalvinexColors.Red,
            IsVisible = false,
            Padding = 0
        };

        Grid.SetColumn(_notificationImage, 2);
        Grid.SetRow(_notificationImage, 0);
        Grid.SetRowSpan(_notificationImage, 2);

        _rightImage = new CustomImage
        {
            WidthRequest = 24,
            HeightRequest = 24,
            IsVisible = false,
        };

        Grid.SetColumn(_rightImage, 3);
        Grid.SetRow(_rightImage, 0);
        Grid.SetRowSpan(_rightImage, 2);

        _mainGrid.Add(_leftImage);
        _mainGrid.Add(textStack);
        _mainGrid.Add(_notificationImage);
        _mainGrid.Add(_rightImage);

        Content = _border;

        // The border's vertical margin of 4 on each side leaves 48 of these 56 for the visible
        // card.
        HeightRequest = 56;
        BackgroundColor = RalvinexColors.Transparent;

        var tapGesture = new TapGestureRecognizer();
        // Checking IsEnabled here means a disabled button raises no Clicked.
        tapGesture.Tapped += (s, e) =>
        {
            if (IsEnabled)
                OnClicked();
        };
        GestureRecognizers.Add(tapGesture);

        // Order matters: UpdateDarkMode runs after both color updates, so with IsDarkMode false
        // the labels start out RalvinexBlack, not TitleTextColor's default Black or
        // SubtitleTextColor's default Gray.
        UpdateTitleText();
        UpdateSubtitleText();
        UpdateTitleTextColor();
        UpdateSubtitleTextColor();
        UpdateNotificationVisibility();
        UpdateLeftImage();
        UpdateRightImage();
        UpdateDarkMode();
        UpdateTitleLines();
        UpdateMaxSubtitleLines();
    }

    /// <summary>
    /// Subclasses can override this to change what a tap does; the base only raises Clicked.
    /// </summary>
    protected virtual void OnClicked()
    {
        Clicked?.Invoke(this, EventArgs.Empty);
    }

    private void UpdateTitleText()
    {
        _titleLabel.Text = TitleText;
    }

    /// <summary>
    /// Visibility follows the text, for example "   " hides the subtitle and leaves the title alone
    /// in the stack.
    /// </summary>
    private void UpdateSubtitleText()
    {
        _subtitleLabel.Text = SubtitleText;
        _subtitleLabel.IsVisible = !string.IsNullOrWhiteSpace(SubtitleText);
    }

    private void UpdateTitleTextColor()
    {
        _titleLabel.TextColor = TitleTextColor;
    }

    private void UpdateSubtitleTextColor()
    {
        _subtitleLabel.TextColor = SubtitleTextColor;
    }

    private void UpdateNotificationVisibility()
    {
        _notificationImage.IsVisible = HasNotification;
    }

    /// <summary>
    /// Visibility is read from the Source that CustomImage ends up with after LocalImage is set,
    /// not from LeftImageSource itself.
    /// </summary>
    private void UpdateLeftImage()
    {
        _leftImage.LocalImage = LeftImageSource;
        _leftImage.IsVisible = _leftImage.Source != null;
    }

    private void UpdateRightImage()
    {
        _rightImage.LocalImage = RightImageSource;
        _rightImage.IsVisible = _rightImage.Source != null;
    }

    /// <summary>
    /// true gives White and false gives RalvinexBlack, applied to both labels at once.
    /// </summary>
    private void UpdateDarkMode()
    {
        var textColor = IsDarkMode ? RalvinexColors.White : RalvinexColors.RalvinexBlack;
        _titleLabel.TextColor = textColor;
        _subtitleLabel.TextColor = textColor;
    }

    /// <summary>
    /// This replaces the MaxLines of 1 set in the constructor; text past the limit is cut with tail
    /// truncation.
    /// </summary>
    private void UpdateTitleLines()
    {
        _titleLabel.MaxLines = TitleLines;
    }

    private void UpdateMaxSubtitleLines()
    {
        _subtitleLabel.MaxLines = MaxSubtitleLines;
    }

    /// <summary>
    /// Only IsEnabled is handled: 1 when enabled, 0.5 when disabled; the notification dot and the
    /// border keep full opacity.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == IsEnabledProperty.PropertyName)
        {
            double opacity = IsEnabled ? 1 : 0.5;
            _titleLabel.Opacity = opacity;
            _subtitleLabel.Opacity = opacity;
            _leftImage.Opacity = opacity;
            _rightImage.Opacity = opacity;
        }
    }
    /// <summary>
    /// true sets Visual to VisualMarker.Default and false sets VisualMarker.MatchParent.
    /// </summary>
    public void SetTouchAnimation(bool useAnimation)
    {
        if (useAnimation)
        {
            Visual = VisualMarker.Default;
        }
        else
        {
            Visual = VisualMarker.MatchParent;
        }
    }
}
