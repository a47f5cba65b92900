/*
 * Shows a titled sheet with one command cell per option and reports the outcome through
 * TaskCompletionSource. Tapping an option dismisses the sheet and then completes the task with
 * that option. A cancelled close completes the task with null.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Logging;
using Microsoft.Maui.Controls;
using System.Threading.Tasks;

namespace OneApp.Controls.Views.Sheets
{
    public class ListOfOptionsSheet<TData> : TitleSwipeSheetBase
    {
        private readonly ListOfOptionsSheetModel<TData> _model;

        public TaskCompletionSource<SheetOption<TData>?> TaskCompletionSource { get; } = new TaskCompletionSource<SheetOption<TData>?>();

        public ListOfOptionsSheet(ListOfOptionsSheetModel<TData> model)
        {
            _model = model;
            SetupView();
        }

        public override void Opened()
        { }

        public override void Closed(bool isCancelled)
        {
            if (isCancelled)
            {
                TaskCompletionSource.SetResult(null);
            }
        }

        private void SetupView()
        {
            Title = _model.Title ?? string.Empty;
            var stackLayout = new StackLayout() { Spacing = 0, VerticalOptions = LayoutOptions.End };
            Content = stackLayout;
            // The Select is lazy, so the cell models are built when BindableLayout enumerates the
            // sequence. Each model keeps its option and sends taps to ItemSelectedAsync.
            var commandActionCellModels = _model.Options.Select(x => new CommandActionCellViewModel<SheetOption<TData>>(x.Title, new Command<SheetOption<TData>>(async (o) => await ItemSelectedAsync(o)), null, null, null, x));
            BindableLayout.SetItemTemplate(stackLayout, new DataTemplate(CreateListItem));
            BindableLayout.SetItemsSource(stackLayout, commandActionCellModels);
        }

        private async Task ItemSelectedAsync(SheetOption<TData>? selectionOption)
        {
            // Dismissal is awaited first, so whoever awaits the task resumes only after the
            // dismiss request has finished.
            await RequestDismissFromSheetAsync();
            TaskCompletionSource.TrySetResult(selectionOption);
        }

        /// <summary>
        /// Item template factory: each cell is wrapped in a ContentView, and BindableLayout gives
        /// it the cell model as its BindingContext.
        /// </summary>
        private ContentView CreateListItem()
        {
            CommandActionCell cell = new();
            return new ContentView
            {
                Content = cell
            };
        }
    }
}
