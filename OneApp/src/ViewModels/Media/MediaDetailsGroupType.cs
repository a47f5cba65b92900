/*
 * Names the groups a media details page can split its content into: tracks, albums, singles,
 * compilations and related artists. Values are implicit, running from 0 for Tracks to 4 for
 * RelatedArtists. A default-initialized or unset value therefore reads as Tracks. Reordering the
 * members changes these numbers and affects anything stored or compared by number.
 */
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Graphics;
using OneApp.AnalyticsExtensions;
using OneApp.Application.Analytics;
using OneApp.Controls.Extensions;
using OneApp.Core;
using OneApp.Core.Analytics;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Enum;
using OneApp.Sources.Play.Models;
using OneApp.Sources.Tidal.Extensions;
using OneApp.Controls.ViewModels.Images;
using OneApp.Sources.Play.Enum;
using OneApp.Sources.Play.Services.Contracts;
using OneApp.Sources.Shared.Models.Items.Interfaces;
using OneApp.Sources.Shared.Models.Playables;
using OneApp.Sources.Shared.Models.Playables.Sources;
using OneApp.Sources.Shared.Services.Interfaces;
using OneApp.Sources.Tidal.Managers;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Models.Items;
using OneApp.Sources.Tidal.Models.Items.Interfaces;
using OneApp.Sources.Tidal.Models.Items.Types;
using OneApp.Sources.Tidal.Models.Pages;
using OneApp.Sources.Tidal.Models.Pages.Interfaces;
using OneApp.Sources.Tidal.Models.Pages.Types;
using OneApp.Sources.Tidal.Models.Relationships.Types;
using OneApp.Sources.Tidal.Models.Session;
using OneApp.Sources.Tidal.Requests;
using OneApp.Sources.Tidal.Services.Contracts;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.MediaDetails;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.AudioConfigService.Entity;
using OneApp.Core.Models.Enum;
using OneApp.Sources.Dratedex.Services.Interfaces;
using OneApp.Sources.Shared.Models.Media;
using DynamicAudioParameters = OneApp.Core.Models.Playback.DynamicAudioParameters;
using OneApp.Utilities;
using OneApp.Core.Utilities;

namespace OneApp.ViewModels.Media;

public enum MediaDetailsGroupType
{
    Tracks,
    Albums,
    Singles,
    Compilations,
    /// <summary>
    /// Groups artists rather than releases or tracks, unlike the other members.
    /// </summary>
    RelatedArtists
}
