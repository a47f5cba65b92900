/*
 * Shows power information either as one bound text label or as a bulleted grid. The constructor
 * builds the label layout and subscribes to the page model's PropertyChanged. When UseBulletLayout
 * is raised and is true, the container is replaced by a grid built from
 * PowerBodyTextMultipleLines. The subscription is removed when the view unloads.
 */
using System.ComponentModel;
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Hardware;
using OneApp.Resources;

namespace OneApp.Pages.ProductSetup.Hardware;

public class PowerPage : ImageContentArchetype
{
    private readonly PowerViewModel _pageModel;
    
    private B11Label _description = null!;

    public PowerPage(PowerViewModel pageModel) : base(pageModel, true)
    {
        _pageModel = pageModel;
        GenerateDesign();
        _pageModel.PropertyChanged += PageModelOnPropertyChanged;
    }

    protected override void OnViewUnloading()
    {
        _pageModel.PropertyChanged -= PageModelOnPropertyChanged;
        base.OnViewUnloading();
    }

    private void PageModelOnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only a change to true triggers the switch. A later change back to false leaves the
        // bullet grid in place.
        if (e.PropertyName!.Equals(nameof(_pageModel.UseBulletLayout)) && _pageModel.UseBulletLayout)
        {
            GenerateBulletPointsDesign();
        }
    }
    
    private void GenerateDesign()
    {
        _description = new B11Label
        {
            MaxLines = 0,
            Margin = new Thickness(16, 4, 16, 24)
        };

        Container = _description;
        _description.SetBinding(B11Label.SpanTextProperty, nameof(_pageModel.PowerBodyText));
    }
    
    private void GenerateBulletPointsDesign()
    {
        // An auto-width column holds the bullet, and a star column gives the text the rest of the
        // width.
        var grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star }
            },
            RowSpacing = 4,
            Margin = new Thickness(16, 4, 16, 24)
        };

        int row = 0;

        // With a null list, no rows are added, but the empty grid still replaces the label.
        if(_pageModel.PowerBodyTextMultipleLines is not null)
        {
            foreach (var bodyLine in _pageModel.PowerBodyTextMultipleLines)
            {
                // Each line gets its own auto-height row, and row follows the index. For example,
                // three lines fill rows 0, 1 and 2, each with the bullet in column 0 and the text
                // in column 1.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                var bullet = new B11Label
                {
                    Text = "  •",
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0, 0, 8, 0)
                };

                var content = new B11Label
                {
                    Text = bodyLine.Text ?? string.Empty,
                    MaxLines = 0,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Fill
                };

                grid.Add(bullet, 0, row);
                grid.Add(content, 1, row);

                row++;
            }
        }


        Container = grid;
    }
}
