/*
 * Reports which view was loaded as an analytics event whose single property, View, holds the view
 * name. The static properties offer a ready-made message for each view, each named after the
 * string it sends.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class ViewLoadedAnalyticsMessage : AnalyticsMessage
{
    private readonly string _view;

    /// <summary>
    /// Any view string is accepted; the static properties are shortcuts, and callers can also
    /// construct messages for other views directly.
    /// </summary>
    public ViewLoadedAnalyticsMessage(string view) : base(AnalyticTypes.ViewLoaded)
    {
        _view = view;
        Unfinished.Analytics.TODO("Only Product setup is used, what about rest?");
    }

    /// <summary>
    /// Each property is expression-bodied, so every read builds a new message instead of returning
    /// a shared instance.
    /// </summary>
    public static ViewLoadedAnalyticsMessage Search => new("Search");
    public static ViewLoadedAnalyticsMessage MyProducts => new("MyProducts");
    public static ViewLoadedAnalyticsMessage ActiveSources => new("ActiveSources");
    public static ViewLoadedAnalyticsMessage ProductSelector => new("ProductSelector");
    public static ViewLoadedAnalyticsMessage PlayQueue => new("PlayQueue");
    public static ViewLoadedAnalyticsMessage Player => new("Player");
    public static ViewLoadedAnalyticsMessage Expand => new("Expand");
    public static ViewLoadedAnalyticsMessage Radio => new("Radio");
    public static ViewLoadedAnalyticsMessage Music => new("Music");
    public static ViewLoadedAnalyticsMessage Home => new("Home");
    public static ViewLoadedAnalyticsMessage NewsFeed => new("NewsFeed");
    public static ViewLoadedAnalyticsMessage AddNewProduct => new("AddNewProduct");
    public static ViewLoadedAnalyticsMessage ForgotPassword => new("ForgotPassword");
    public static ViewLoadedAnalyticsMessage AccountSettings => new("AccountSettings");
    public static ViewLoadedAnalyticsMessage ProductSetup => new("ProductSetup");
    public static ViewLoadedAnalyticsMessage AlbumDetails => new("AlbumDetails");
    public static ViewLoadedAnalyticsMessage ArtistDetails => new("ArtistDetails");
    public static ViewLoadedAnalyticsMessage PlaylistDetails => new("PlaylistDetails");
    public static ViewLoadedAnalyticsMessage DeezerRadioDetails => new("DeezerRadioDetails");
    public static ViewLoadedAnalyticsMessage EditorialDetails => new("EditorialDetails");
    public static ViewLoadedAnalyticsMessage RadioDetails => new("RadioDetails");
    public static ViewLoadedAnalyticsMessage ProductInfo => new("ProductInfo");
    public static ViewLoadedAnalyticsMessage DlnaDetails => new("DlnaDetails");

    /// <summary>
    /// The View value is the string passed to the constructor, for example Search for the Search
    /// property.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new() { { "View", _view } };
}
