using OneApp.Controls.Views.Custom;
using OneApp.Styles;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Views.ListeningPosition;

/// <summary>
/// Represents a television stand indicator
/// </summary>
public class TVStandIndicatorDot : ContentView
{
    /// <summary>
    /// Black overrides orange, which overrides light orange. Setting Black leaves the orange flags
    /// as they were.
    /// </summary>
    private bool _black;
    private bool _orange;
    private bool _lightOrange;
    private Ellipse _circle = new Ellipse();

    /// <summary>
    /// Initializes the indicator dot.
    /// </summary>
    public TVStandIndicatorDot(int dotSize = 4)
    {
        this.WidthRequest = dotSize;
        this.HeightRequest = dotSize;
        this.Content = _circle;
        _circle.WidthRequest = dotSize;
        _circle.HeightRequest = dotSize;
        _circle.Fill = RalvinexColors.HighlightGrey;
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="TVStandIndicatorDot" /> is black.
    /// </summary>
    /// <value>
    ///   <c>true</c> if black; otherwise, <c>false</c>.
    /// </value>
    public bool Black
    {
        get { return _black; }
        set
        {
            // Repaints only when the value changes, since recolor loops set Black on every dot
            // each pass.
            if (_black != value)
            {
                _black = value;
                this.UpdateColor();
            }
        }
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="TVStandIndicatorDot" /> is orange.
    /// </summary>
    public bool Orange
    {
        get { return _orange; }
    }

    /// <summary>
    /// Sets the color.
    /// </summary>
    /// <param name="orange">if set to <c>true</c> [orange].</param>
    /// <param name="lightOrange">if set to <c>true</c> [light orange].</param>
    public void SetColor(bool orange, bool lightOrange)
    {
        // Always repaints, but the result is hidden while Black is true.
        _orange = orange;
        _lightOrange = lightOrange;
        UpdateColor();
    }

    private void UpdateColor()
    {
        if (_black)
        {
            _circle.Fill = RalvinexColors.RalvinexBlack;
        }
        else if (_orange)
        {
            _circle.Fill = RalvinexColors.RalvinexYellow;
        }
        else if (_lightOrange)
        {
            // Half-alpha yellow is the lighter tint for the range between the mount and the end
            // stop.
            _circle.Fill = RalvinexColors.RalvinexYellow.MultiplyAlpha(0.5f);
        }
        else
        {
            _circle.Fill = RalvinexColors.HighlightGrey;
        }
    }
}
