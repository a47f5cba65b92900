/*
 * Declares the read and write pair for the speaker enable sound setting. Callers fetch the current
 * value with one task and submit a change with another, awaiting a boolean outcome. The interface
 * imposes no order between the two calls and says nothing about caching.
 */
using OneApp.Dratedex.Librarys.Zone;
using OneApp.Dratedex.Configurations;
using OneApp.Dratedex.Utils;
using OneApp.Core.HttpRequest;
using OneApp.Utilities;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Misc;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerEnable;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerSetup;
using OneApp.Dratedex.Configurations.Standalone;
using OneApp.Dratedex.Models;
using OneApp.Dratedex.Models.Zaldelio;
using OneApp.Dratedex.Models.DataCollection;
using OneApp.Dratedex.Models.FavoriteSettings;
using OneApp.Dratedex.Models.Heos;
using OneApp.Dratedex.Models.Power;
using OneApp.Dratedex.Models.Settings;
using OneApp.Dratedex.Models.Sound;
using OneApp.Dratedex.Models.Sound.SoundSetup;
using OneApp.Dratedex.Models.Sound.SoundSetup.Requests;
using OneApp.Dratedex.Models.Sound.SpeakerPosition;
using OneApp.Dratedex.Models.SystemInformation;
using OneApp.Dratedex.Models.UI;
using OneApp.Dratedex.Models.UI.Pictures;
using OneApp.Dratedex.Models.UxSettings;
using OneApp.Dratedex.Models.Zone;
using OneApp.Dratedex.Models.Zone.BrowseModule;
using OneApp.Dratedex.Models.Zone.InfoModule;
using OneApp.Dratedex.Models.Zone.MlpStore;
using OneApp.Dratedex.Providers;
using OneApp.Dratedex.Services;
using OneApp.Logging;
using OneApp.Strings.Models;

namespace OneApp.Dratedex.Managers.Sound.SoundSetup;

public interface ISoundSpeakerEnableSetup
{
    /// <summary>
    /// The result is nullable, so callers must check for null before using it.
    /// </summary>
    Task<SpeakerEnable?> GetSpeakerEnableAsync();
    /// <summary>
    /// Takes EnabledSpeakers, a different type name from the SpeakerEnable the getter returns, so a
    /// value that was read is not necessarily what this method accepts.
    /// </summary>
    Task<bool> SetSoundSpeakerEnableAsync(EnabledSpeakers speakerEnable);
}
