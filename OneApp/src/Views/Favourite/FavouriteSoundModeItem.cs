/*
 * A tappable rounded tile for one sound mode, showing an icon and the mode's name. The mode's tone
 * touch point, read from its toneTouchX and toneTouchY sound features, picks one of four quadrant
 * colours and icons, or a neutral pair at the origin. The colour is worked out once in the
 * constructor, before SetupContent uses it. IsSelected then swaps that colour between the icon and
 * the tile background.
 */
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product.Sound.ListeningMode;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Styles;
using OneApp.Utilities.Extensions;

namespace OneApp.Views.Favourite;

internal class FavouriteSoundModeItem : Border
{
    private readonly ListeningMode _soundMode;

    private readonly FontImageView _imageView;

    private readonly B12Label _label;

    private bool _isSelected;

    /// <summary>
    /// Holds the quadrant colour returned by GetColor; it is not reassigned after construction.
    /// </summary>
    private Color _ixsavexColor;

    public FavouriteSoundModeItem(ListeningMode soundeMode)
    {
        _imageView = new FontImageView();
        _label = new B12Label();
        _soundMode = soundeMode;

        HeightRequest = 64;
        StrokeThickness = 0;

        StrokeShape = new RoundRectangle
        {
            CornerRadius = new CornerRadius(OneAppControlStyles.CornerRadiusListItemButton)
        };

        BackgroundColor = RalvinexColors.ActionGrey;

        var tapGestureRecognizer = new TapGestureRecognizer();
        tapGestureRecognizer.Command = new Command(OnSelect);
        GestureRecognizers.Add(tapGestureRecognizer);

        _ixsavexColor = GetColor();

        SetupContent();
    }

    public ListeningMode SoundMode => _soundMode;

    public Command<FavouriteSoundModeItem> OnClickedCommand { get; set; }

    public bool IsSelected
    {
        get => _isSelected;
        // A selected tile fills with the mode colour and draws its icon and text in white. An
        // unselected tile is grey, with a mode-coloured icon and black text. Setting this does not
        // run OnClickedCommand.
        set
        {
            _isSelected = value;
            BackgroundColor = value ? _ixsavexColor : RalvinexColors.ActionGrey;
            _imageView.TextColor = value ? RalvinexColors.White : _ixsavexColor;
            _label.TextColor = value ? RalvinexColors.White : RalvinexColors.RalvinexBlack;
        }
    }

    private void OnSelect()
    {
        IsSelected = !IsSelected;
        OnClickedCommand?.TryExecute(this);
    }

    private void SetupContent()
    {
        var horizontalPanel = new HorizontalStackLayout
        {
            Spacing = 0
        };

        _imageView.FontImage = GetImage();
        _imageView.FontSize = 32;
        _imageView.Margin = new Thickness(16);
        _imageView.TextColor = _ixsavexColor;
        horizontalPanel.Children.Add(_imageView);

        _label.Text = _soundMode.Name;
        _label.VerticalOptions = LayoutOptions.Center;
        horizontalPanel.Children.Add(_label);

        Content = horizontalPanel;
    }

    private float GetX()
    {
        // A missing feature, or one that is not a double-valued feature, counts as 0.
        var tone = _soundMode.SoundFeatures.FirstOrDefault(x => x.Name == "toneTouchX") as ListeningModeSoundFeature<double>;

        if (tone != null)
            return (float)tone.Value;

        return 0;
    }

    private float GetY()
    {
        var tone = _soundMode.SoundFeatures.FirstOrDefault(x => x.Name == "toneTouchY") as ListeningModeSoundFeature<double>;

        if (tone != null)
            return (float)tone.Value;

        return 0;
    }

    /// <summary>
    /// The tests run in the same order as in GetImage, so the colour and the icon agree. A point on
    /// an axis goes to the first test that matches. For example, (0.5, 0) is bright, (0, -0.3) is
    /// relaxed and (-0.2, 0) is energetic. Only (0, 0) matches none of the tests and falls through
    /// to the neutral case.
    /// </summary>
    private Color GetColor()
    {
        var x = GetX();
        var y = GetY();

        if (IsBright(x, y))
            return RalvinexColors.RalvinexYellow;

        if (IsRelaxed(x, y))
            return RalvinexColors.IxsavexGreen;

        if (IsEnergetic(x, y))
            return RalvinexColors.IxsavexRed;

        if (IsWarm(x, y))
            return RalvinexColors.IxsavexBlue;

        return RalvinexColors.RalvinexBlack;
    }

    private FontImageEnum GetImage()
    {
        var x = GetX();
        var y = GetY();

        if (IsBright(x, y))
            return FontImageEnum.SoundModeBright;

        if (IsRelaxed(x, y))
            return FontImageEnum.SoundModeRelaxed;

        if (IsEnergetic(x, y))
            return FontImageEnum.SoundModeEnergetic;

        if (IsWarm(x, y))
            return FontImageEnum.SoundModeWarm;

        return FontImageEnum.SoundModeNeutral;
    }

    /// <summary>
    /// Each predicate covers one quadrant together with its boundary axes. The four predicates
    /// therefore overlap on the axes, and the order of the checks in GetColor and GetImage decides
    /// those points.
    /// </summary>
    private bool IsBright(float x, float y)
    {
        return x >= 0 && y > 0 || x > 0 && y >= 0;
    }

    private bool IsRelaxed(float x, float y)
    {
        return x >= 0 && y < 0 || x > 0 && y <= 0;
    }

    private bool IsEnergetic(float x, float y)
    {
        return x <= 0 && y > 0 || x < 0 && y >= 0;
    }

    private bool IsWarm(float x, float y)
    {
        return x <= 0 && y < 0 || x < 0 && y <= 0;
    }
}
