namespace OneApp.Dratedex.Models.Zaldelio
{
    /// <summary>
    /// Represents the information from the GroupDirectionInformation BNR response.
    /// </summary>
    public class ZaldeLioInfoBlock(bool didSucceed)
    {
        /// <summary>
        /// Remains -1 until a preset number is assigned.
        /// </summary>
        public int PresetNumber { get; set; } = -1;

        /// <summary>
        /// Gets or sets the direction of the leader speaker
        /// </summary>
        public ZaldeLioDirection LeaderDirection { get; set; }

        /// <summary>
        /// Gets or sets the direction of the second speaker
        /// </summary>
        public ZaldeLioDirection FollowerDirection { get; set; }

        /// <summary>
        /// Gets a value indicating whether the request for ZaldeLio direction succeeded
        /// </summary>
        public bool DidSucceed { get; } = didSucceed;
    }
}
