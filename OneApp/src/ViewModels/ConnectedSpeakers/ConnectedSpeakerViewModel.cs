/*
 * Builds a checkbox list cell for a connected speaker from one of three sources: a bare title, a
 * ConnectedSpeaker record, or a product with an optional speaker record. Each constructor picks
 * its own title and subtitle. Only the title constructor marks the cell as an info view with an
 * information icon. Only the product constructor sets Product and ProductInfo and can hide the
 * more icon.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.ConnectedSpeakers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Output;
using OneApp.Strings.Constants;

namespace OneApp.ViewModels.ConnectedSpeakers;

public class ConnectedSpeakerViewModel : CheckboxActionCellViewModel
{
    /// <summary>
    /// Starts as true; only the product constructor clears it, when isDPL is passed.
    /// </summary>
    public bool ShowMoreIcon { get; } = true;

    public ConnectedSpeakerViewModel(string title, bool checkedValue = false) : base(title, checkedValue)
    {
        IsInfoView = true;
        RightImage = ImageType.InformationDetails;
    }

    public ConnectedSpeakerViewModel(ConnectedSpeaker connectedSpeaker, bool checkedValue = false) : base(connectedSpeaker.ProductType, checkedValue)
    {
        ConnectedSpeaker = connectedSpeaker;
        // ExternalSpeakerAsString comes from the base type and here holds the speaker's product
        // type string.
        ExternalSpeakerAsString = connectedSpeaker.ProductType;

        // A receiver whose reported product type is not literally "Zaldelio R1" gets that name as a
        // subtitle; a speaker that already reports "Zaldelio R1" gets none, so the name is not shown
        // twice.
        if (ExternalSpeakerAsString != "Zaldelio R1" &&
            MozartConstants.ZaldelioReceiverProductTypeIds.Contains(ConnectedSpeaker.ProductTypeId))
        {
            SubTitle = "Zaldelio R1";
        }
    }

    public ConnectedSpeakerViewModel(IProduct product, ConnectedSpeaker connectedSpeaker = null, bool checkedValue = false, bool isDPL = false) : base(product.FriendlyName, checkedValue)
    {
        // Without a speaker record, one is built from the product's friendly name and family name,
        // with an empty id and mono output, so ConnectedSpeaker is set after this line.
        ConnectedSpeaker = connectedSpeaker ?? new ConnectedSpeaker(product.FriendlyName, string.Empty, product.ProductType.FamilyName, OutputType.Mono);
        Product = product;
        ProductInfo = product.ProductInfo;
        SubTitle = product.ProductType.FamilyName;
        if (isDPL)
        {
            ShowMoreIcon = false;
        }
    }

    public bool IsInfoView { get; }

    public ConnectedSpeaker ConnectedSpeaker { get; }

    public IProduct Product { get; }

    public bool IsMozartProductWisaConnected { get; set; }

    public ConnectedSpeakerCellType? Type { get; set; }
}
