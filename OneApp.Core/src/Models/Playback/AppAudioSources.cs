namespace OneApp.Core.Models.Playback
{
    /// <summary>
    /// The sources a product plays from: the main one and the one playing beside it.
    /// </summary>
    public class AppAudioSources
    {
        public AppAudioSource AudioSource { get; set; }

        public AppAudioSource SecondaryAudioSource { get; set; }
    }
}
