/*
 * Id and title of the speaker group a content trigger references.
 */
namespace OneApp.Core.Models.Product.Source
{
    public class ContentTriggerSpeakerGroupItem
    {
        public string? Id { get; set; }
        public string? Title { get; set; }
    }
}
