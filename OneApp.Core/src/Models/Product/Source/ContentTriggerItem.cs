using System.Collections.Generic;

namespace OneApp.Core.Models.Product.Source
{
    /// <summary>
    /// it's the same as touch trigger, at the moment, but this might change in the future, and allow us to evolve content triggers independently
    /// </summary>
    public class ContentTriggerItem
    {
        /// <summary>
        /// Every field is optional except Available, which defaults to false.
        /// </summary>
        public string? Id { get; set; }
        public string? Title { get; set; }
        public string? OriginalTitle { get; set; }
        public ContentTriggerListningModeItem? ListeningMode { get; set; }
        public ContentTriggerSpeakerGroupItem? SpeakerGroup { get; set; }
        public string? ListeningPositionId { get; set; }
        public List<string>? Categories { get; set; }
        /// <summary>
        /// Both fields stay null when the trigger does not set them.
        /// </summary>
        public int? VolumeLevel { get; set; }
        public double? SourceGain { get; set; }
        public bool Available { get; set; }
        public string? Directivity { get; set; }
    }
}
