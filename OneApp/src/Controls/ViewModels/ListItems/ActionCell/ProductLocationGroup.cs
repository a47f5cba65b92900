/*
 * Holds one named group of product cells that can be hidden and shown again without losing its
 * products. Hiding copies the current items into _products and clears the collection. Showing
 * inserts that copy back in its original order through InsertOnUI, so the group counts as visible
 * exactly when it has items.
 */
using System.Linq;
using System.Windows.Input;
using OneApp.Controls.Common;
using OneApp.ViewModels.ProductSelect;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell
{
   internal class ProductLocationGroup : DispatchedObservableCollection<MyProductCellViewModel>
   {
        private bool _isHeaderVisible;
        /// <summary>
        /// Backing list that is put back when the group is shown; each time the group is hidden it
        /// is replaced with a copy of the current items.
        /// </summary>
        private List<MyProductCellViewModel> _products;

        public ProductLocationGroup(string groupName, List<MyProductCellViewModel> products)
            : base (products)
        {
            _products = products;
            GroupName = groupName;
        }

        public string GroupName { get; }

        public bool IsGroupVisible
        {
            get => Items?.Any() == true;
            set
            {
                if (value)
                {
                    if (IsGroupVisible)
                    {
                        return;
                    }

                    var index = 0;
                    _products?.ForEach(x => InsertOnUI(index++, x));
                }
                else
                {
                    if (!IsGroupVisible)
                    {
                        return;
                    }

                    _products = Items.ToList();
                    ClearOnUI();
                }
            }
        }

        public bool IsHeaderVisible
        {
            get => _isHeaderVisible;
            set => _isHeaderVisible = value;
        }

        public ICommand TapCommand { get; set; }
    }
}
