/*
 * Texts for a selection sheet: a title, body text, body meta text and labels for four kinds of
 * button, all freely settable.
 */
using OneApp.Core.Models.ListItems.Action;

namespace OneApp.Controls.ViewModels.Sheets
{
    public class BasicSelectionSheetModel
    {
        public string Title { get; set; }
        public string BodyText { get; set; }
        public string BodyMetaText { get; set; }
        public string PositiveButtonText { get; set; }
        public string NegativeButtonText { get; set; }
        public string DestructiveButtonText { get; set; }
        public string HeroButtonText { get; set; }

        /// <summary>
        /// Starts as true unless the creator sets it to false.
        /// </summary>
        public bool TriggerCompletionOnDismiss
        {
            get;
            set;
        } = true;
    }
}
