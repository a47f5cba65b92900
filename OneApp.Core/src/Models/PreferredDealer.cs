/*
 * Read-only reference to a dealer by id and name, plus whether the user selected it.
 */
namespace OneApp.Core.Models
{
    public class PreferredDealer
    {
        public PreferredDealer(string dealerId, string dealerName, bool isUserSelected)
        {
            DealerId = dealerId;
            DealerName = dealerName;
            IsUserSelected = isUserSelected;
        }

        public string DealerId { get; }

        public string DealerName { get; }

        public bool IsUserSelected { get; }
    }
}
