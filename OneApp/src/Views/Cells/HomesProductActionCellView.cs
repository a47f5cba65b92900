/*
 * Adds a selection checkbox to a product hero cell, placed in row 0, column 2 with 8 units of top
 * and right margin. The checkbox's checked state and visibility are bound to IsSelected and
 * ShowCheckMark, so the view model controls both.
 */
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.ViewModels;
using ProductSelectorGroupItemViewModel = OneApp.ViewModels.Cells.HomesProductActionCellViewModel;

namespace OneApp.Views.Cells
{
    public class HomesProductActionCellView : ProductHeroActionCellBase
    {
        public HomesProductActionCellView() : base(false)
        {
            var boCheckbox = new BOCheckbox
            {
                Margin = new Thickness(0, 8, 8, 0)
            };

            boCheckbox.SetBinding(BOCheckbox.IsSelectedProperty, nameof(ProductSelectorGroupItemViewModel.IsSelected));
            boCheckbox.SetBinding(BOCheckbox.ShowProperty, nameof(ProductSelectorGroupItemViewModel.ShowCheckMark));

            Grid.SetColumn(boCheckbox, 2);
            Grid.SetRow(boCheckbox, 0);

            Children.Add(boCheckbox);
        }
    }
}
