/*
 * A tappable rounded tile showing one listening position's name, used as one cell of the favourite
 * listening-position grid. A tap flips the tile's own selected state first and then passes the
 * tile to OnClickedCommand. The owner therefore sees the new IsSelected value and can clear the
 * other tiles.
 */
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Styles;
using OneApp.Utilities.Extensions;

namespace OneApp.Views.Favourite;

internal class FavouriteListeningPositionItem : Border
{
    private readonly ListeningPositionInfo _listeningPosition;

    private readonly B12Label _label;

    private bool _isSelected;

    public FavouriteListeningPositionItem(ListeningPositionInfo listeningPosition)
    {
        _label = new B12Label();
        _listeningPosition = listeningPosition;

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

        SetupContent();
    }

    public ListeningPositionInfo ListeningPosition => _listeningPosition;

    public Command<FavouriteListeningPositionItem> OnClickedCommand { get; set; }

    /// <summary>
    /// Setting this only recolours the tile: yellow when selected, grey otherwise. It does not run
    /// OnClickedCommand, so owners can set it from their handlers without re-entering them.
    /// </summary>
    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            _isSelected = value;
            BackgroundColor = value ? RalvinexColors.RalvinexYellow : RalvinexColors.ActionGrey;
        }
    }

    private void OnSelect()
    {
        IsSelected = !IsSelected;
        OnClickedCommand?.TryExecute(this);
    }

    private void SetupContent()
    {
        _label.Text = _listeningPosition.Name;
        _label.VerticalOptions = LayoutOptions.Center;
        // The left margin indents the name inside the tile, and the label is centred vertically
        // within the tile's 64-unit height.
        _label.Margin = new Thickness(26, 0, 0, 0);
        Content = _label;
    }
}
