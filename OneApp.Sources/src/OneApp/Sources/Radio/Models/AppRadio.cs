using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Radio.Extensions;

namespace OneApp.Sources.Radio.Models;

/// <summary>
/// An internet radio station as the app shows it, wrapping the station the radio service returned.
/// </summary>
public class AppRadio : IContentItem
{
    public AppRadio(NetRadioInfo netRadioItem)
    {
        NetRadioItem = netRadioItem;
        Id = netRadioItem.Id;
        Title = netRadioItem.Title;
        // Each size takes the station's smallest image that is at least that big.
        AppMediaImage = new AppMediaImage
        {
            SmallImageUrl = netRadioItem.GetImageOfSize(100)?.ImageAddress,
            MediumImageUrl = netRadioItem.GetImageOfSize(300)?.ImageAddress,
            LargeImageUrl = netRadioItem.GetImageOfSize(600)?.ImageAddress,
            XtraLargeImageUrl = netRadioItem.GetImageOfSize(1000)?.ImageAddress,
        };
    }

    public string Id { get; }

    public string SourceId => Id;

    public ContentSource ContentSource => ContentSource.Radio;

    public string Title { get; }

    public AppMediaImage AppMediaImage { get; }

    /// <summary>
    /// The station as the radio service returned it; playback starts from it.
    /// </summary>
    public NetRadioInfo NetRadioItem { get; }
}
