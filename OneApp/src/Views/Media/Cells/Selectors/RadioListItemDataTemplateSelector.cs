/*
 * Picks a list-cell template for each item. Command-action view models get a command action cell
 * wrapped in a ContentView, and everything else gets a media list item cell. Both templates are
 * created once in the constructor and reused for every item.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.ListItems.Actions;

namespace OneApp.Views.Media.Cells.Selectors
{
    public class RadioListItemDataTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate _trackTemplate;
        private readonly DataTemplate _commandActionCell;

        public RadioListItemDataTemplateSelector()
        {
            _trackTemplate = new DataTemplate(typeof(MediaListItemCell));
            _commandActionCell = WrapInContentView(new DataTemplate(typeof(CommandActionCell)));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is CommandActionCellViewModel)
                return _commandActionCell;

            return _trackTemplate;
        }

        private static DataTemplate WrapInContentView(DataTemplate originalTemplate)
        {
            Unfinished.Maintenance.TODO($"Action cells are not content views, but grids. This requires wrappin them every time");
            return new DataTemplate(() =>
            {
                // Each call creates a fresh inner view and a fresh wrapper, so wrapped cells are
                // never shared between items.
                var originalView = (View)originalTemplate.CreateContent();
                return new ContentView
                {
                    Content = originalView,
                };
            });
        }
    }
}
