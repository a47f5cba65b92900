/*
 * Shows products found by discovery as a radio list, so the user can pick one product to set up.
 * The starting list passed in is cleaned of duplicates once discovery has started, and new
 * discoveries are added when they fit the product setup. Each product gets at most one radio row,
 * tracked in a locked set. Selecting any row enables the setup button. Pressing it hands the
 * chosen product to NextCommand and raises Dismissed.
 */
using OneApp.Application.Factories;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Strings;
using OneApp.ViewModels.Product;
using CommunityToolkit.Mvvm.Input;

namespace OneApp.ViewModels.Sheet;

public class ProductSetupSelectorDialogViewModel : ProductSelectorDialogBaseViewModel
{
    private RadioGroupViewModel _radioGroup = new("", null);
    /// <summary>
    /// Records which product instances already have a radio row. HashSet.Add returns false for a
    /// product already present, which is how duplicates are skipped.
    /// </summary>
    private readonly HashSet<IFoundProduct> _productsWithRadioItem = new();

    public LabelViewModel HeaderLabelVM { get; } = new(true);

    public RadioGroupViewModel RadioGroup
    {
        get => _radioGroup;
        set => Set(ref _radioGroup, value);
    }

    public BaseButtonContainerViewModel ButtonContainerViewModel { get; } = new();

    public event EventHandler Dismissed;

    public ProductSetupSelectorDialogViewModel(ProductSetup productSetup, RelayCommand<IFoundProduct> command, List<IFoundProduct> foundProducts) : base(productSetup, command)
    {
        FoundProducts = foundProducts;
        // The header is chosen once from the starting list and is not updated when products are
        // added later.
        HeaderLabelVM.Text = foundProducts.Any() ? FeatureResources.ProductSetupSelectorDialogMultipleFound : FeatureResources.ProductSetupSelectorDialogNoneFound;
        UseDownloadedAssets = false;
        RadioGroup = new RadioGroupViewModel("", null);
        ButtonContainerViewModel.UsePrimaryButton(FeatureResources.ProductSetupSelectorDialogSetupButtonText, new RelayCommand(OnNextPressed), false);
    }

    public override void Load()
    {
        // Subscribes on whichever RadioGroup is current at load time. A group assigned after Load
        // would not enable the button.
        RadioGroup.RadioSelectionHasChanged += RadioSelectionChanged;
        base.Load();
    }

    public override void Unload()
    {
        RadioGroup.RadioSelectionHasChanged -= RadioSelectionChanged;
        base.Unload();
    }

    protected override void OnStartedSearchingForPotentialSpeakers()
    {
        // Iterates over a copy so that entries can be removed from FoundProducts during the loop.
        foreach(var speaker in new List<IFoundProduct>(FoundProducts ?? new()))
        {
            var useSerial = !string.IsNullOrEmpty(speaker.Serial);
            var identifier = useSerial ? speaker.Serial : speaker.BLEName;

            var products = FoundProducts?.Where(x => useSerial ? x.Serial == identifier : x.BLEName == identifier).ToList();
            // Duplicates share a serial, or a BLE name when the serial is empty. Only the
            // BLE-discovered copies are kept. Example: the same serial found over BLE and over
            // another method leaves the BLE entry. If no copy came over BLE, all copies are
            // removed.
            if (products?.Count > 1)
            {
                foreach (var product in products.Where(x => x.DiscoveryMethod != DiscoveryMethod.BLE).ToList())
                {
                    FoundProducts?.Remove(product);
                }
            }
        }

        foreach (var product in FoundProducts.ToList())
        {
            if (!TryMarkRadioItemAdded(product))
            {
                continue;
            }

            var productSetupItemViewModel = new ProductSetupItemViewModel(product, UseDownloadedAssets);
            // The radio id is the serial, which can be empty for products known only by BLE name.
            var radioVM = new RadioActionCellViewModel(product.Serial, product.GetProductFriendlyName(), false, productSetupItemViewModel);
            RadioGroup.Add(radioVM);
        }
    }

    protected override void OnNewProductFound(object sender, IFoundProduct foundProduct)
    {
        if (IsProductInList(foundProduct))
        {
            return;
        }

        var productType = ProductTypeFactory.GetProductTypeByFoundProduct(foundProduct);

        // Products whose type supports Mozart are not listed until they report a serial.
        if (productType.Capabilities.TypeCapabilities.SupportsMozart &&
            string.IsNullOrEmpty(foundProduct.Serial))
        {
            return;
        }

        // The product is added only if its type matches this setup and it has no row yet. The
        // marking happens in the same condition, so a matching product is added only once.
        if (ProductSetup.MatchesOnProductType(productType) && TryMarkRadioItemAdded(foundProduct))
        {
            FoundProducts?.Add(foundProduct);
            var productSetupItemViewModel = new ProductSetupItemViewModel(foundProduct, UseDownloadedAssets);
            var radioVM = new RadioActionCellViewModel(foundProduct.Serial, foundProduct.GetProductFriendlyName(), false, productSetupItemViewModel);
            RadioGroup.Add(radioVM);
        }
    }

    private void OnNextPressed()
    {
        var selectedItem = RadioGroup.GetSelected();

        if (selectedItem != null)
        {
            // Nothing happens if no row is selected or its data is not a
            // ProductSetupItemViewModel. Dismissed is raised only after NextCommand has run, with
            // a null sender.
            if (selectedItem.ItemData is ProductSetupItemViewModel vm)
            {
                NextCommand.Execute(vm.Product);
                Dismissed?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    private bool TryMarkRadioItemAdded(IFoundProduct product)
    {
        lock (_productsWithRadioItem)
        {
            return _productsWithRadioItem.Add(product);
        }
    }

    private void RadioSelectionChanged(object param, string selectedId)
    {
        // The button is enabled on any selection change and is never disabled again here.
        ButtonContainerViewModel.Primary.IsEnabled = true;
    }
}
