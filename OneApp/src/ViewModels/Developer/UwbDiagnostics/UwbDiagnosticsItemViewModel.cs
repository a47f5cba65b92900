/*
 * Builds a list cell, titled with the product's friendly name, whose subtitle shows that product's
 * latest UWB distance and direction. Readings arrive through the product's Uwb events, pass
 * through a processor per quantity, and are stored as formatted strings. UpdateInfo then builds
 * the subtitle from those strings and runs again whenever IsEnabled changes.
 */
using System.Linq;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Uwb;
using OneApp.Application.Models.Uwb;
using System.Numerics;

namespace OneApp.ViewModels.Developer.UwbDiagnostics;

public class UwbDiagnosticsItemViewModel : InfoActionCellViewModel
{
    private readonly IProduct _product;
    /// <summary>
    /// Each processor starts from a zero value and is fed every raw reading; its Value is what gets
    /// displayed.
    /// </summary>
    private readonly IUwbValueProcessor<float> _distanceSmoothing = new UwbValueSmoothing<float>(0f, LinearInterpolationExtensions.Smooth);
    private readonly IUwbValueProcessor<Vector3> _directionSmoothing = new UwbValueSmoothing<Vector3>(Vector3.Zero, LinearInterpolationExtensions.Smooth);
    /// <summary>
    /// Both strings stay empty until their first accepted reading, so UpdateInfo leaves them out of
    /// the subtitle.
    /// </summary>
    private string _distance = string.Empty;
    private string _direction = string.Empty;

    public UwbDiagnosticsItemViewModel(IProduct product, bool isEnabled)
        : base(product.FriendlyName, null)
    {
        _product = product;
        _product.Uwb.DistanceChanged += DistanceChanged;
        _product.Uwb.DirectionChanged += DirectionChanged;
        IsEnabled = isEnabled;
        UpdateInfo();
    }

    public IProduct Product => _product;
    public override bool IsEnabled
    {
        get => base.IsEnabled;
        set
        {
            base.IsEnabled = value;
            UpdateInfo();
        }
    }

    private void DistanceChanged(object sender, UwbValueChangedEventArgs<float> e)
    {
        // When Update returns no value, the reading is dropped and the subtitle keeps its previous
        // text.
        if (!_distanceSmoothing.Update(e.Value).HasValue)
        {
            return;
        }

        // N3 gives three decimals, so a value of 1.23456 shows as "Dist: 1.235m", with the
        // separator set by the current culture.
        _distance = $"Dist: {_distanceSmoothing.Value:N3}m";
        UpdateInfo();
    }

    private void DirectionChanged(object sender, UwbValueChangedEventArgs<Vector3> e)
    {
        if (!_directionSmoothing.Update(e.Value).HasValue)
        {
            return;
        }

        var vec = _directionSmoothing.Value;
        _direction = $"Dir: {vec.X:N3},{vec.Y:N3},{vec.Z:N3}";
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        if (!IsEnabled)
        {
            SubTitle = "(Not reachable or UWB not enabled)";
            return;
        }
        // The empty strings are filtered out. A cell with only a distance so far shows just "Dist:
        // …" with no leading separator.
        var values = new[] { _distance, _direction }.Where(v => !string.IsNullOrEmpty(v));
        if (values.Any())
        {
            SubTitle = string.Join(", ", values);
            return;
        }

        // With no readings yet the subtitle is set to a single space rather than left empty.
        SubTitle = " ";
    }
}
