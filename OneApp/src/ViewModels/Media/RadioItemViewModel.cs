/*
 * Checkable radio entry of one of two kinds. A web radio is given by an image URL and always has
 * an image border. A Deezer radio is given by an image type, with an optional subtitle and border.
 * Both public constructors chain to the private one, which sets id, title and description.
 */
using System;
using OneApp.Controls.ViewModels.Actions;
using OneApp.Core.Models.Favourite;
using OneApp.Core.Models.Images;

namespace OneApp.ViewModels.Media
{
  public class RadioItemViewModel : ActionBaseViewModel
  {
    private bool _isChecked;

    /// <summary>
    /// A third string argument selects this constructor, taking it as the image URL; with only id
    /// and title the Deezer constructor applies.
    /// </summary>
    public RadioItemViewModel(string id, string title, string imageUrl, string description = "")
      : this(id, title, description)
    {
      ImageUrl = imageUrl;
      RadioItemType = RadioItemTypes.WebRadio;
      GotImageBorder = true;
    }

    public RadioItemViewModel(string id, string title, ImageType imageType = ImageType.NavigationStandard,
      string description = "", string subTitle = null, bool gotImageBorder = false)
      : this(id, title, description)
    {
      SubTitle = subTitle;
      ImageType = imageType;
      RadioItemType = RadioItemTypes.DeezerRadio;
      GotImageBorder = gotImageBorder;
    }

    private RadioItemViewModel(string id, string title, string description = "")
    {
      Id = id;
      Title = title;
      Description = description;
    }

    public string Title { get; }

    public string SubTitle { get; }

    public string Description { get; }

    public string ImageUrl { get; }

    public ImageType ImageType { get; }

    public string GroupIdentifier { get; set; }

    public event EventHandler<bool> IsCheckedChanged;

    public RadioItemTypes RadioItemType { get; }

    public bool GotImageBorder { get; }

    /// <summary>
    /// IsCheckedChanged fires only when the value actually changes, and carries the new value.
    /// </summary>
    public bool IsChecked
    {
      get => _isChecked;
      set
      {
        if (Set(ref _isChecked, value))
        {
          IsCheckedChanged?.Invoke(this, value);
        }
      }
    }
  }
}
