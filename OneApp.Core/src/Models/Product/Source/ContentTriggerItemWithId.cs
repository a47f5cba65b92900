/*
 * Wraps a content trigger item together with an Id held outside it.
 */
namespace OneApp.Core.Models.Product.Source
{
    public class ContentTriggerItemWithId
    {
        public ContentTriggerItem? Content { get; set; }
        public string? Id { get; set; }
    }
}
