namespace OneApp;

public static class MauiProgramExtensions
{
    /// <summary>
    /// Extension so each platform head registers the same App type through one shared call.
    /// </summary>
    public static MauiAppBuilder UseSharedMauiApp(this MauiAppBuilder builder)
    {
        builder.UseMauiApp<App>();
        return builder;
    }
}
