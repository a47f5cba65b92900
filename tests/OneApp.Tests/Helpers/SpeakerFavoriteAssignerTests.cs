using System.Reflection;
using Microsoft.Maui.Controls;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Preset;
using OneApp.Helpers;
using OneApp.Sources.Shared.Interfaces.Managers;
using Xunit;

namespace OneApp.Tests.Helpers;

public class SpeakerFavoriteAssignerTests
{
    public class Fake : DispatchProxy
    {
        public Func<MethodInfo, object[], object> Handler { get; set; }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
            => Handler(targetMethod, args)
               ?? (targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null);

        public static T Of<T>(Func<MethodInfo, object[], object> handler)
        {
            var proxy = Create<T, Fake>();
            ((Fake)(object)proxy).Handler = handler;
            return proxy;
        }
    }

    [Fact]
    public async Task ATapStoresThePlaylistAsTheSpeakersFavouriteOnceAndNamesItOnTheButton()
    {
        var stored = new List<(int Number, string Id)>();
        var presets = Fake.Of<IProductPresetManager>((m, a) =>
        {
            if (m.Name != nameof(IProductPresetManager.SetPlaylistPresetAsync)) return null;
            stored.Add(((int)a[0], (string)a[1]));
            return Task.FromResult(true);
        });
        var product = Fake.Of<IProduct>((m, _) => m.Name == "get_PresetManager" ? presets : null);
        var productManager = Fake.Of<IProductManager>((m, _) => m.Name == "get_SelectedProduct" ? product : null);
        var notifications = Fake.Of<INotificationManager>((_, _) => null);
        var appManagers = Fake.Of<IAppManagers>((m, _) => m.Name switch
        {
            "get_ProductManager" => productManager,
            "get_NotificationManager" => notifications,
            _ => null
        });
        var finished = new TaskCompletionSource<ResultBlock<PresetKey>>();
        var assigner = new SpeakerFavoriteAssigner(appManagers, Fake.Of<INewMusicManager>((_, _) => null),
            new AppPlaylist { Id = "pl-7", Title = "Evening" },
            new Command<ResultBlock<PresetKey>>(r => finished.TrySetResult(r)));

        var first = assigner.AssignFavoriteCommandCells[0];
        first.Command.Execute(null);
        first.Command.Execute(null);
        var result = await finished.Task.WaitAsync(TimeSpan.FromSeconds(5));

        Assert.True(result.IsSuccess);
        Assert.Equal(PresetKey.Preset1, result.Result);
        Assert.Equal([(1, "pl-7")], stored);
        Assert.Equal("Evening", first.SubTitle);
    }
}
