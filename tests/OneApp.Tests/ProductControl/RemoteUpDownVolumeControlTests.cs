using System.Reactive.Subjects;
using System.Reflection;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Sound;
using OneApp.ViewModels.ProductControl.Remote;
using OneApp.Views.ProductControl.Remote;
using Xunit;

namespace OneApp.Tests.ProductControl;

public class RemoteUpDownVolumeControlTests
{
    /// <summary>A product whose volume manager answers the given volume stream.</summary>
    public class Volume : DispatchProxy
    {
        public static Subject<VolumeData> Changes { get; } = new();
        public static IProduct Product { get; } = DispatchProxy.Create<IProduct, Volume>();

        protected override object Invoke(MethodInfo targetMethod, object[] args) => targetMethod.Name switch
        {
            "get_Volume" => DispatchProxy.Create<IProductVolumeManager, Volume>(),
            "get_VolumeObservable" => Changes,
            _ => targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null
        };
    }

    /// <summary>The remote screen rebuilds its volume keys on each load; unloading them lets go of the volume stream.</summary>
    [Fact]
    public void UnloadingTheVolumeKeysStopsFollowingTheProductVolume()
    {
        var control = new RemoteUpDownVolumeControl(new RemoteUpDownControlViewModel(Volume.Product, new RelayCommand(() => { }), new RelayCommand(() => { })));
        Assert.True(Volume.Changes.HasObservers);

        control.OnUnload();

        Assert.False(Volume.Changes.HasObservers);
    }
}
