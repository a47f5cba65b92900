namespace OneApp.Core.Models.Product.Sound.Edge
{
    /// <summary>
    /// Values are implicit from zero, so Unknown is zero and is the value of an unset field.
    /// </summary>
    public enum EdgeSoundDirectionType
    {
        /// <summary>
        /// Speaker Edge Sound direction is unknown. Typically given when getting the information.
        /// </summary>
        Unknown,

        Left,

        Right,

        Omni,
        All,
        Focused,
        FrontBackPanning,
        SidePanning,
        Surround,
        Wide
    }
}
