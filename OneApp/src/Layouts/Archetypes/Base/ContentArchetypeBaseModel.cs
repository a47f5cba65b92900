namespace OneApp.Layouts.Archetypes.Base
{
    /// <summary>
    /// Should only be used for <see cref="ContentArchetypeBase"/>.
    /// </summary>
    public class ContentArchetypeBaseModel : ArchetypeBaseModel
    {
        /// <summary>
        /// Content pages are never full screen.
        /// </summary>
        public override bool FullScreenPage { get; } = false;
        /// <summary>
        /// When true, the banner gets 16 of margin on each side.
        /// </summary>
        public virtual bool TopContentHasSideMargins { get; } = true;
    }
}
