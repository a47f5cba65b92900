/*
 * Static holder that carries parameters across a page navigation. A caller sets them through one
 * of the transition methods before navigating, and the destination page reads the properties. The
 * state is global and shared, so the last transition wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Data.Radio;
using OneApp.Sources.Dlna.Models;
using OneApp.Utilities.Extensions;

namespace OneApp.ViewModels.Media
{
  public static class MediaViewParameterCache
  {
    public static IEnumerable<MediaItemViewModel> MediaItems { get; private set; }

    public static string LabelHeader { get; set; }

    public static HomeContentCategory ContentCategory { get; set; }

    public static bool IsTracks { get; set; }

    public static MediaContainer Container { get; private set; }

    public static LocalMediaItem LocalMediaItem { get; private set; }

    public static void ContentPageTransition(
      string labelHeader,
      IEnumerable<MediaItemViewModel> items,
      HomeContentCategory contentCategory = HomeContentCategory.Invalid,
      bool isTracks = false)
    {
      // Null header or items become empty values so readers need no null checks, and the folder
      // and local-song values from an earlier transition are cleared.
      LabelHeader = labelHeader ?? String.Empty;
      ContentCategory = contentCategory;
      MediaItems = items ?? Enumerable.Empty<MediaItemViewModel>();
      IsTracks = isTracks;

      Container = null;
      LocalMediaItem = null;
    }

    public static void DlnaFolderPageTransition(MediaContainer destinationContainer)
    {
      // Sets only the container and leaves the content-page values as they were; a null argument
      // is rejected.
      Container = destinationContainer.ThrowIfParameterIsNull(nameof(destinationContainer));
    }

    public static void LocalMediaPageTransition(LocalMediaItem localSong)
    {
      LocalMediaItem = localSong.ThrowIfParameterIsNull(nameof(localSong));
    }
  }
}
