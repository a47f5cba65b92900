/*
 * A list cell for one product setup that a user can add, carrying its product type, setup,
 * optional serial number and a nearby flag, with a click command supplied by the caller. Equality
 * between cells, and between a cell and a found product, is decided by serial number rather than
 * by name or setup.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Images;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using System;

namespace OneApp.PageModels.Features.Products.Selector;
using ProductSetup = OneApp.Core.Models.Product.ProductSetup;

    public class AddProductCellViewModel : ActionCellBaseViewModel, IEquatable<AddProductCellViewModel>, IEquatable<IFoundProduct>
    {
        private readonly ProductSetup _productSetup;
        private readonly string _serialNumber;
        private ProductType _productType;
        /// <summary>
        /// Starts at 1, so cells built with the full constructor are opaque; only the parameterless
        /// constructor lowers it to 0.
        /// </summary>
        private readonly double _opacity = 1;


        /// <summary>
        /// Builds a blank cell with an empty type, a NotSet category, a click command that does
        /// nothing and opacity 0, so it is not seen.
        /// </summary>
        public AddProductCellViewModel() : base(String.Empty)
        {
            _productType = new ProductType(String.Empty);
            _productSetup = new ProductSetup(_productType, SetupCategory.NotSet);
            ClickCommand = new RelayCommand<AddProductCellViewModel>(Onclick);
            _opacity = 0;
        }

        public AddProductCellViewModel(
            String name, 
            ProductSetup productSetup, 
            RelayCommand<AddProductCellViewModel> clickCommand, 
            String serialNumber = null,
            Boolean isNearby = false) 
            : base(name)
        {
            _productType = productSetup.ProductType;
            _productSetup = productSetup;
            _serialNumber = serialNumber;
            ClickCommand = clickCommand;
            IsNearby = isNearby;
        }

        public RelayCommand<AddProductCellViewModel> ClickCommand { get; }

        /// <summary>
        /// Whether this cell represents a product we recently saw in Bluetooth scanning (we are showing a "nearby" icon).
        /// </summary>
        public Boolean IsNearby { get; }

        public ProductType ProductType
        {
            get => _productType;
            set => Set(ref _productType, value);
        }
        public ProductSetup ProductSetup => _productSetup;

        public Double Opacity => _opacity;

        /// <summary>
        /// Reference-equal cells match first; after that only serials are compared, so two cells
        /// with no serial are equal, and a cell with no serial also equals null.
        /// </summary>
        public bool Equals(AddProductCellViewModel other)
        {
            if (this == other)
                return true;
            return _serialNumber == other?._serialNumber;
        }

        /// <summary>
        /// A cell with no serial never matches any found product, not even one whose serial is also
        /// null.
        /// </summary>
        public bool Equals(IFoundProduct product)
        {
            return _serialNumber != null && product?.Serial == _serialNumber;
        }
        
        private void Onclick(AddProductCellViewModel addProductVM)
        {
        }
        
}
