/*
 * Plain data holder with five string fields: id, key, url, status and description.
 */
namespace OneApp.Core.Models.Product
{
    public class CenterCode
    {
        public string Id { get; set; }
        public string Key { get; set; }
        public string Url { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
    }
}
