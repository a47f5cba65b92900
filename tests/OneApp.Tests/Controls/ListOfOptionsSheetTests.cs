using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Sheets;
using Xunit;

namespace OneApp.Tests.Controls;

public class ListOfOptionsSheetTests
{
    /// <summary>Runs the option commands (async void) where a fault they throw is caught, not lost on the pool.</summary>
    private sealed class CatchingContext : SynchronizationContext
    {
        public Exception? Thrown;
        public override void Post(SendOrPostCallback d, object? state)
        {
            try { d(state); }
            catch (Exception e) { Thrown = e; }
        }
    }

    [Fact]
    public async Task TwoQuickTapsKeepTheFirstOption()
    {
        var sheet = new ListOfOptionsSheet<int>(new ListOfOptionsSheetModel<int>("Pick", [new("One", 1), new("Two", 2)]));
        var cells = BindableLayout.GetItemsSource((StackLayout)sheet.Content!).Cast<CommandActionCellViewModel<SheetOption<int>>>().ToList();
        var context = new CatchingContext();
        var before = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(context);
        try
        {
            cells[0].Command.Execute(cells[0].CommandParameter);
            cells[1].Command.Execute(cells[1].CommandParameter);
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(before);
        }

        Assert.Null(context.Thrown);
        Assert.Equal(1, (await sheet.TaskCompletionSource.Task)!.Data);
    }
}
