namespace OneApp.Controls.Platforms.Android;

/// <summary>
/// Heights of the system bars, read once from the Android resources when the app starts, in pixels
/// and in dp. The content is drawn edge-to-edge, so pages pad themselves by these values.
/// </summary>
public static class AndroidWindowProperties
{
    /// <summary>
    /// Height in dp of the material toolbar, below the status bar.
    /// </summary>
    private const int ToolbarHeightWithoutStatusBarDP = 56;

    public static int StatusBarHeightPixels { get; private set; }

    public static int StatusBarHeightDP { get; private set; }

    public static int BottomBarHeightPixels { get; private set; }

    public static int BottomBarHeightDP { get; private set; }

    /// <summary>
    /// Height of the system navigation bar in dp; reserved only when the navigation is done with
    /// buttons.
    /// </summary>
    public static int SystemNavigationbarHeightDP { get; private set; }

    /// <summary>
    /// Distance in dp from the top of the screen to the bottom of the toolbar.
    /// </summary>
    public static int ToolbarHeight => StatusBarHeightDP + ToolbarHeightWithoutStatusBarDP;

    /// <summary>
    /// A bar whose dimension the system does not define is taken as 0 high.
    /// </summary>
    public static void SetWindowProperties()
    {
        var resources = global::Android.App.Application.Context.Resources;
        float density = resources.DisplayMetrics?.Density ?? 1;

        StatusBarHeightPixels = GetDimensionPixelSize(resources, "status_bar_height");
        BottomBarHeightPixels = GetDimensionPixelSize(resources, "navigation_bar_height");

        StatusBarHeightDP = (int)(StatusBarHeightPixels / density);
        BottomBarHeightDP = (int)(BottomBarHeightPixels / density);
        SystemNavigationbarHeightDP = BottomBarHeightDP;
    }

    private static int GetDimensionPixelSize(global::Android.Content.Res.Resources resources, string name)
    {
        int resourceId = resources.GetIdentifier(name, "dimen", "android");
        return resourceId > 0 ? resources.GetDimensionPixelSize(resourceId) : 0;
    }
}
