/*
 * Lets the user choose a product's speaker-link audio format, either uncompressed or LC3, and open
 * a license page. The constructor builds the labels, the formatted license text with its link and
 * two radio cells that both start unselected. Initialization resolves the product by jabber ID and
 * reads its current format to set the radios. The radios' ValueChanged handlers are attached on
 * load and detached on unload. Each handler clears the other radio and writes its format to the
 * product.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Constants;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Product.Sound;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.PageModels.Products.Settings;

public class ProductAudioQualityPageModel : FixedArchetypeModel
{
    public const string JabberIdKey = "JabberIdKey";

    private readonly IProductList _productList;
    private readonly IBrowserService _browserService;

    private IProduct _product;

    public ProductAudioQualityPageModel(IProductList productList,
        IBrowserService browserService)
    {
        _productList = productList;
        _browserService = browserService;

        OpenLicenseUrlCommand = new RelayCommand(OpenLicenseUrl);
        PageTitle = FeatureResources.ProductAudioQualityPageTitle;

        DescriptionTextVM = new FormattedText(FeatureResources.ProductAudioQualityLicenseText);
        // Binds the "link" key in the formatted license text to OpenLicenseUrlCommand, so tapping
        // it runs OpenLicenseUrl.
        DescriptionTextVM.SetLink("link", OpenLicenseUrlCommand);

        UncompressedDescVM = new LabelViewModel(true)
        {
            Text = FeatureResources.ProductAudioQualityUncompressedDesc
        };

        HighQualityDescVM = new LabelViewModel(true)
        {
            Text = FeatureResources.ProductAudioQualityHighQualityDesc
        };

        PageDescriptionVM = new LabelViewModel(true)
        {
            Text = FeatureResources.ProductAudioQualityPageDescription
        };

        // Both cells start with a false value, so neither radio shows as selected until
        // SetInitialFormatAsync or the user sets one.
        PcmQualityAudioCellVM = new RadioActionCellViewModel("1",
            FeatureResources.ProductAudioQualityUncompressedHeader,
            false,
            AudioQualityEnum.Uncompressed);

        Lc3QualityAudioCellVM = new RadioActionCellViewModel("2",
            FeatureResources.ProductAudioQualityHighQualityHeader,
            false,
            AudioQualityEnum.Lc3);
    }

    public RelayCommand OpenLicenseUrlCommand { get; }

    public LabelViewModel PageDescriptionVM { get; }
    public RadioActionCellViewModel PcmQualityAudioCellVM { get; private set; }

    public RadioActionCellViewModel Lc3QualityAudioCellVM { get; private set; }

    public LabelViewModel UncompressedDescVM { get; }

    public FormattedText DescriptionTextVM { get; }

    public LabelViewModel HighQualityDescVM { get; }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var jabberId = parameters[JabberIdKey];
        // A missing JabberIdKey throws KeyNotFoundException before any format is read.
        _product = _productList.ResolveByJabberId(jabberId);

        await SetInitialFormatAsync();
    }

    protected override Task OnDerivedLoadAsync()
    {
        // Handlers are added on load and removed on unload, so repeated load and unload cycles do
        // not stack duplicate subscriptions.
        PcmQualityAudioCellVM.ValueChanged += PcmRadioSelectionChanged;
        Lc3QualityAudioCellVM.ValueChanged += Lc3RadioSelectionChanged;

        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        PcmQualityAudioCellVM.ValueChanged -= PcmRadioSelectionChanged;
        Lc3QualityAudioCellVM.ValueChanged -= Lc3RadioSelectionChanged;

        return base.OnDerivedUnloadAsync();
    }

    private async void PcmRadioSelectionChanged(object sender, bool value)
    {
        // Only a true value acts, and a false value does nothing, so clearing a radio never writes
        // a format by itself.
        if (_product is not null && value)
        {
            // The opposite radio is cleared before the write so that at most one option shows as
            // selected, even if the write later fails.
            Lc3QualityAudioCellVM.Value = false;
            
            await _product.SpeakerLink.SetFormatAsync(AudioQualityEnum.Uncompressed);
        }
    }

    private async void Lc3RadioSelectionChanged(object sender, bool value)
    {
        if (_product is not null && value)
        {
            PcmQualityAudioCellVM.Value = false;
            
            await _product.SpeakerLink.SetFormatAsync(AudioQualityEnum.Lc3);
        }
    }
    
    private async Task SetInitialFormatAsync()
    {
        if (_product is not null)
        {
            var res = await _product.SpeakerLink.GetFormatAsync();
            // Any format other than these two leaves both radios unselected.
            if (res is AudioQualityEnum.Uncompressed)
            {
                PcmQualityAudioCellVM.Value = true;
                Lc3QualityAudioCellVM.Value = false;
            }
            else if (res is AudioQualityEnum.Lc3)
            {
                Lc3QualityAudioCellVM.Value = true;
                PcmQualityAudioCellVM.Value = false;
            }
        }
    }

    private async void OpenLicenseUrl()
    {
        // Opens the license URL constant in the browser through the browser service.
        await _browserService.OpenUrlInBrowserAsync(LicenseConstants.Fraunhofer);
    }
}
