using Microsoft.Maui.Handlers;
using OneApp.Platforms.Android.CustomViews;
using OneApp.Views.Ixsavex;

namespace OneApp.Platforms.Android.Handlers
{
    /// <summary>
    /// Shows an <see cref="IxsaVexControl"/> as an <see cref="IxsaVexView"/>. The view draws only when
    /// asked, so a change of the dot, its z value or the enabled state asks it to draw again.
    /// </summary>
    public class IxsavexViewHandler : ViewHandler<IxsaVexControl, IxsaVexView>
    {
        public static readonly IPropertyMapper<IxsaVexControl, IxsavexViewHandler> IxsavexMapper =
            new PropertyMapper<IxsaVexControl, IxsavexViewHandler>(ViewMapper)
            {
                [nameof(IxsaVexControl.DotPosition)] = MapRender,
                [nameof(IxsaVexControl.ZValue)] = MapRender,
                [nameof(IxsaVexControl.IxsavexEnabled)] = MapRender,
            };

        public IxsavexViewHandler() : base(IxsavexMapper)
        {
        }

        protected override IxsaVexView CreatePlatformView() => new IxsaVexView(MauiContext.Context, VirtualView);

        private static void MapRender(IxsavexViewHandler handler, IxsaVexControl control) => handler.PlatformView?.RequestRender();
    }
}
