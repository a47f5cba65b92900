/*
 * Displays a shape configuration image from bytes and reacts to the page model's ActiveTileChanged
 * event. With an active tile, it pans and zooms the image toward that tile and overlays a white
 * circle labelled with the tile's name. Without one, it resets the zoom and draws a red marker for
 * each highlighted tile. The image helper is rebuilt on every image size change, and tile changes
 * are ignored until the first size change has happened. Both event subscriptions are made on view
 * loading and removed on unloading.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Helpers.JalnoRoShapeMath;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Interfaces;
using OneApp.PageModels.Products.Settings.JalnoRoShape;
using OneApp.Strings;
using OneApp.Styles;

namespace OneApp.Pages.Products.Settings.JalnoRoShape;

public class ShapeDiagnosticsPage : FixedArchetype
{
    private readonly ShapeDiagnosticsPageModel _pageModel;
    /// <summary>
    /// Stays null until OnShapeImageSizeChanged runs, and GoToNextSpeaker returns early while it is
    /// null.
    /// </summary>
    private JalnoRoShapeImageHelper _imageHelper;

    private readonly StackLayout _stack = new();
    private readonly Grid _shapeGrid = new();
    private readonly CustomImage _shapeImage = new();

    private readonly Grid _circleGrid = new();
    private readonly Ellipse _speakerCircle = new();
    private readonly B12Label _speakerLabel = new();

    /// <summary>
    /// Tracks the marker grids currently inside _shapeGrid so that the next tile change can remove
    /// them.
    /// </summary>
    private readonly List<Grid> _highlightedCircles = [];

    public ShapeDiagnosticsPage(ShapeDiagnosticsPageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;

        SetupContainer();
        SetupShapeConfigurationImage();
        SetupBodyText();
        SetupSpeakerCircle();
    }

    private void SetupContainer()
    {
        _stack.Spacing = 0;

        Container = _stack;
    }

    private void SetupShapeConfigurationImage()
    {
        // Clipping keeps the translated and scaled image, and the markers over it, inside a grid
        // of at most 400 units in height.
        _shapeGrid.MaximumHeightRequest = 400;
        _shapeGrid.IsClippedToBounds = true;

        _shapeImage.HorizontalOptions = LayoutOptions.Center;
        _shapeImage.VerticalOptions = LayoutOptions.Center;

        _shapeImage.SetBinding(CustomImage.ImageDataProperty, nameof(ShapeDiagnosticsPageModel.ShapeConfigurationImageBytes));
        
        _shapeGrid.Children.Add(_shapeImage);
        
        _stack.Children.Add(_shapeGrid);
    }

    protected override void OnViewLoading()
    {
        // These subscriptions are paired with the removals in OnViewUnloading, so the page does
        // not keep reacting once it is unloaded.
        _pageModel.ActiveTileChanged += GoToNextSpeaker;
        _shapeImage.SizeChanged += OnShapeImageSizeChanged;

        base.OnViewLoading();
    }

    protected override void OnViewUnloading()
    {
        _pageModel.ActiveTileChanged -= GoToNextSpeaker;
        _shapeImage.SizeChanged -= OnShapeImageSizeChanged;

        base.OnViewUnloading();
    }

    private void OnShapeImageSizeChanged(object sender, EventArgs e)
    {
        // The helper maps tile coordinates onto the image's current rendered size for MaxTiles
        // tiles, so it must be rebuilt whenever that size changes.
        _imageHelper = new JalnoRoShapeImageHelper
        (
            new Microsoft.Maui.Graphics.Size((float) _shapeImage.Width, (float) _shapeImage.Height),
            _pageModel.MaxTiles
        );
    }

    private void SetupBodyText()
    {
        var bodyTextView = new BodyTextView();

        bodyTextView.SetBinding(BodyTextView.TextProperty, nameof(ShapeDiagnosticsPageModel.BodyText));

        bodyTextView.HeightRequest = 50;

        _stack.Children.Add(bodyTextView);
    }

    private void SetupSpeakerCircle()
    {
        // The circle group starts fully transparent and is not yet a child of _shapeGrid. It is
        // added only when a tile becomes active.
        _circleGrid.FadeTo(0);
        
        _speakerCircle.HorizontalOptions = LayoutOptions.Center;
        _speakerCircle.VerticalOptions = LayoutOptions.Center;
        _speakerCircle.Fill = RalvinexColors.RalvinexWhite;
        _circleGrid.Children.Add(_speakerCircle);

        _speakerLabel.HorizontalTextAlignment = TextAlignment.Center;
        _speakerLabel.VerticalTextAlignment = TextAlignment.Center;
        _circleGrid.Children.Add(_speakerLabel);
    }
    
    private void GoToNextSpeaker(object sender, EventArgs e)
    {
        if (_imageHelper == null)
        {
            return;
        }
        // A null ActiveTile, or a null Value, selects the overview branch below.
        var tile = _pageModel.ActiveTile?.Value;
        if (tile != null)
        {
            // Old highlight markers are removed before zooming and the list is cleared.
            foreach (var item in _highlightedCircles)
            {
                _shapeGrid.Children.Remove(item);
                item.Children.Clear();
            }
            _highlightedCircles.Clear();

            // Tile coordinates are made relative to MinTiles before mapping. For example, a tile
            // at (5,3) with MinTiles (2,1) becomes (3,2).
            var (translation, scale) = _imageHelper.GetPanAndZoom
            (
                new Coordinate(tile.CoordinateX - _pageModel.MinTiles.X, tile.CoordinateY - _pageModel.MinTiles.Y),
                new Microsoft.Maui.Graphics.Size((float)_shapeImage.Width, (float)_shapeImage.Height),
                new Microsoft.Maui.Graphics.Size((float)_shapeGrid.Width, (float)_shapeGrid.Height)
            );
            // The translate and scale animations are not awaited, so they run together.
            _shapeImage.TranslateTo(translation.X, translation.Y);
            _shapeImage.ScaleTo(scale);
            
            var speakerSize = _imageHelper.GetMarkerSize();
            // The marker size is multiplied by the zoom scale so the circle matches the zoomed
            // image. For example, a size of 20 at scale 3 gives a 60-unit circle.
            _speakerCircle.WidthRequest = speakerSize * scale;
            _speakerCircle.HeightRequest = speakerSize * scale;
            _speakerCircle.Scale = 1;
            _speakerCircle.Margin = new Thickness(0);
            
            _speakerLabel.Text = tile.FriendlyName;
            
            _speakerCircle.Margin = new Thickness(0);
            // Guards against adding the circle group a second time when one active tile follows
            // another.
            if (!_shapeGrid.Children.Contains(_circleGrid))
            {
                _shapeGrid.Children.Add(_circleGrid);
            }
            
            _circleGrid.FadeTo(1);
        }
        else
        {
            // FadeTo is not awaited, so the circle group is removed without waiting for the fade
            // to finish.
            _circleGrid.FadeTo(0);
            _shapeGrid.Children.Remove(_circleGrid);
            
            _shapeImage.TranslateTo(0, 0);
            _shapeImage.ScaleTo(1);

            foreach (var item in _highlightedCircles)
            {
                _shapeGrid.Children.Remove(item);
            }
            _highlightedCircles.Clear();

            foreach (var highlightedTile in _pageModel.HighlightedTiles)
            {
                var point = _imageHelper.GetPoint(new Coordinate(highlightedTile.Tile.CoordinateX - _pageModel.MinTiles.X, highlightedTile.Tile.CoordinateY - _pageModel.MinTiles.Y));
                var markerSize = _imageHelper.GetMarkerSize();

                // Each marker is a 100x100 box anchored bottom-left, and offsetting by 50 on each
                // side centres it on the point. For example, a point X of 200 with the image at X
                // 0 gives a left margin of 150.
                var margin = new Thickness(point.X - 50 + _shapeImage.X, 0, 0, point.Y - 50  + _shapeImage.Y);
                
                var stack = new Microsoft.Maui.Controls.Grid
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.End,
                    WidthRequest = 100,
                    HeightRequest = 100,
                    Margin = margin
                };
                
                var ellipse = new Ellipse
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill,
                    Scale = markerSize/100f,
                    Fill = RalvinexColors.WarningRed
                };
                
                stack.Children.Add(ellipse);
                
                var label = new B22Label
                {
                   HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                   VerticalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                   Text = highlightedTile.Tile.FriendlyName
                };
                stack.Children.Add(label);
                
                _highlightedCircles.Add(stack);
            }

            // All markers are added to the grid after the loop, in the order of HighlightedTiles.
            _highlightedCircles.ForEach(x => _shapeGrid.Children.Add(x));
        }
    }
}
