using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application;
using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Playback;
using OneApp.Views.Player.Cells;
using Xunit;

namespace OneApp.Tests.Views;

[Collection(OneApp.Tests.Jobs.AppJoin.Globals)]
public class PlayerQueueCellTests
{
    /// <summary>A selected product whose queue fails to remove a track, as when the product drops off the network.</summary>
    public class FailingQueue : DispatchProxy
    {
        protected override object Invoke(MethodInfo targetMethod, object[] args) => targetMethod.Name switch
        {
            "get_SelectedProduct" => DispatchProxy.Create<IProduct, FailingQueue>(),
            "get_PlayQueue" => DispatchProxy.Create<IProductPlayQueueManager, FailingQueue>(),
            "RemoveTrackAsync" => Task.FromException<bool>(new InvalidOperationException("The product is gone")),
            _ => null
        };
    }

    /// <summary>Records what is posted to the caller's context, such as a failure thrown there.</summary>
    private sealed class Recording : SynchronizationContext
    {
        public List<Exception> Thrown { get; } = [];

        public override void Post(SendOrPostCallback d, object? state)
        {
            try
            {
                d(state);
            }
            catch (Exception e)
            {
                Thrown.Add(e);
            }
        }
    }

    /// <summary>Deleting a queue row whose removal fails throws nothing onto the screen's thread.</summary>
    [Fact]
    public void AFailedRemovalFromTheQueueIsNotThrownOntoTheScreensThread()
    {
        ServiceHelper.Initialize(new ServiceCollection()
            .AddSingleton(new Lazy<IProductManager>(() => DispatchProxy.Create<IProductManager, FailingQueue>()))
            .AddSingleton(new Lazy<IPlayerManager>(() => DispatchProxy.Create<IPlayerManager, FailingQueue>()))
            .BuildServiceProvider());
        var cell = new PlayerQueueCell { BindingContext = new PlayerTrackMetadata { PlayQueueItemId = "1" } };
        var delete = ((View)((SwipeItemView)cell.RightItems[0]).Content).GestureRecognizers.OfType<TapGestureRecognizer>().Single();
        var previous = SynchronizationContext.Current;
        var context = new Recording();
        SynchronizationContext.SetSynchronizationContext(context);
        try
        {
            delete.Command.Execute(null);
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previous);
        }

        Assert.Empty(context.Thrown);
    }
}
