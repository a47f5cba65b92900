/*
 * Selectable entry for an internet radio station that exposes the station's image address,
 * computed on first read and then cached.
 */
using System;
using System.Linq;
using OneApp.Core.Models.Media;
using OneApp.Sources.Radio.Extensions;
using OneApp.ViewModels.Media.Base;

namespace OneApp.ViewModels.Media
{
  public class NetRadioSelectViewModel(string name, string information, NetRadioInfo netRadioItem)
    : RadioSelectableViewModelBase(name, information)
  {
    private string _imageUrl;

    public string Id { get; set; } = String.Empty;

    public NetRadioInfo RadioItem { get; set; } = netRadioItem;

    public string ImageUrl => _imageUrl ??= GetImageUrl(RadioItem);

    /// <summary>
    /// Picks the narrowest image that is at least 256 in both dimensions, or else the widest image,
    /// or else an empty string. For example, widths 128, 300 and 500 give 300, while only 128 and
    /// 64 give 128.
    /// </summary>
    private static string GetImageUrl(NetRadioInfo radioItem)
    {
      const int preferredSize = 256;
      var relevant = radioItem.GetImages().Where(i => i.Size.Item1 >= preferredSize && i.Size.Item2 >= preferredSize);
      var image = relevant.FirstOrDefault(i => i.Size.Item1 == relevant.Min(j => j.Size.Item1)) ??
                  radioItem.GetImages().FirstOrDefault(i => i.Size.Item1 == radioItem.GetImages().Max(j => j.Size.Item1));

      return image?.ImageAddress ?? String.Empty;
    }
  }
}
