/*
 * Presents a titled sheet with an optional description and one chevron cell per navigation entry,
 * then runs the chosen entry's command. The task completes with true when an entry is run and with
 * false when the sheet is cancelled. Selecting an entry first dismisses the sheet, then sets the
 * result, and only then executes the command.
 */
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Logging;
using Microsoft.Maui.Controls;

namespace OneApp.Controls.Views.Sheets
{
    public class NavigationSheet : TitleSwipeSheetBase
    {
        private readonly NavigationSheetModel _model;

        public TaskCompletionSource<bool> TaskCompletionSource { get; } = new TaskCompletionSource<bool>();

        public NavigationSheet(NavigationSheetModel model)
        {
            _model = model;
            SetupView();
        }

        public override void Opened()
        {
        }

        public override void Closed(bool isCancelled)
        {
            if (isCancelled)
            {
                TaskCompletionSource.SetResult(false);
            }
        }

        private void SetupView()
        {
            Title = _model.Title ?? string.Empty;
            var stackLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0,0,0,8)
            };
            Content = stackLayout;

            // The description is optional; with null or empty text, only the cells are added.
            if (!string.IsNullOrEmpty(_model.Description))
            {
                BodyTextView textView = new BodyTextView()
                {
                    Text = _model.Description,
                };

                stackLayout.Children.Add(textView);
            }

            // Each entry's key is both the cell text and the value that OnItemClickedAsync uses to
            // look up the command.
            var commandActionCellModels = _model.NavigationItems.Select(x => new CommandActionCellViewModel(x.Key, new CommunityToolkit.Mvvm.Input.RelayCommand<string>(async (k) => await OnItemClickedAsync(k)), ImageType.RightChevron, null, null, x.Key, false, null, destructive: true));
            var stackLayoutCommandActionCells = new StackLayout()
            {
                VerticalOptions = LayoutOptions.End,
                Spacing = 0
            };
            BindableLayout.SetItemsSource(stackLayoutCommandActionCells, commandActionCellModels);
            BindableLayout.SetItemTemplate(stackLayoutCommandActionCells, new DataTemplate(() =>
            {
                CommandActionCell cell = new();
                return new ContentView
                {
                    Content = cell
                };

            }));

            stackLayout.Children.Add(stackLayoutCommandActionCells);
        }

        private async Task OnItemClickedAsync(string key)
        {
            // An unknown key yields a default pair whose Value is null, so nothing runs and the
            // sheet stays open. The same happens when CanExecute returns false, and the task stays
            // incomplete.
            var item = _model.NavigationItems.FirstOrDefault(x => x.Key == key);
            if (item.Value != null && item.Value.CanExecute(null))
            {
                // TrySetResult can run the awaiting caller's continuation inline, so caller code
                // may run before Execute is reached.
                await SetResultAndDismissAsync(true);
                item.Value.Execute(null);
            }
        }

        private async Task SetResultAndDismissAsync(bool value)
        {
            await RequestDismissFromSheetAsync();
            TaskCompletionSource.TrySetResult(value);
        }
    }
}
