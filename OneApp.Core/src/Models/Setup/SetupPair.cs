/*
 * Holds the outcome of adding a pairing: whether the pair was added and which product acts as
 * primary.
 */
using OneApp.Core.Interfaces;
// Ignore Spelling: Pair

namespace OneApp.Core.Models.Setup
{
    public class SetupPair
    {
        public bool PairAdded
        {
            get;
            set;
        }

        public IProduct? PrimaryProduct
        {
            get;
            set;
        }
    }
}
