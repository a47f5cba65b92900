/*
 * Immutable struct bundling a ContentProcessing value with three flags: upmix, virtualize and LFE
 * tuning. Because it is a struct, default(FilterValues) has every flag false and ContentProcessing
 * at its default.
 */
namespace OneApp.Core.Models.Product.Sound
{
    /// <summary>
    /// Object encapsulating filter values.
    /// </summary>
    public struct FilterValues
    {
        public FilterValues(ContentProcessing contentProcessing, bool upmix,
            bool virtualize, bool lfeTuning)
        {
            ContentProcessing = contentProcessing;
            Upmix = upmix;
            Virtualize = virtualize;
            LfeTuning = lfeTuning;
        }
        public ContentProcessing ContentProcessing { get; }

        public bool Upmix { get; }

        public bool Virtualize { get; }

        public bool LfeTuning { get; }
    }
}
