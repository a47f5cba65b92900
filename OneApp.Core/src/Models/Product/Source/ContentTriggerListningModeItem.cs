/*
 * Id and title of the listening mode a content trigger points to.
 */
namespace OneApp.Core.Models.Product.Source
{
    public class ContentTriggerListningModeItem
    {
        public string? Id { get; set; }
        public string? Title { get; set; }
    }
}
