/*
 * Carries one piece of user feedback: title, question, category and the selected product.
 */
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Support
{
    public class UserFeedback
    {
        /// <summary>
        /// Each new instance gets its own fresh session key unless the key is overwritten.
        /// </summary>
        public string SessionKey
        {
            get; set;
        } = SessionKeyUtil.BuildSessionKey();
        public string? Title { get; set; }
        public string? Question { get; set; }
        public string? Category { get; set; }
        public ProductInfo? SelectedProduct { get; set; }
    }
}
