using OneApp.Application.Mappers;
using OneApp.Core.Models.Product;

namespace OneApp.Application.Models.ProductSetup.SpeakerPosition;

/// <summary>
/// A view model for a speaker position for Room Compensation.
/// </summary>
public class SpeakerPositionRoomCompensationItemViewModel : SpeakerPositionItemViewModelBase
{
    /// <summary>
    /// The room placement represented by this view model.
    /// </summary>
    public RoomCompensationPlacement Placement { get; }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="placement">The room placement represented by this view model.</param>
    /// <param name="productType">The type of the product this view model represents.</param>
    /// <param name="isSelected">Indicates if this view model is the currently selected.</param>
    public SpeakerPositionRoomCompensationItemViewModel(RoomCompensationPlacement placement, ProductType productType, bool isSelected) : base(productType, isSelected)
    {
        Placement = placement;
        // The mapper text may be null or empty. Then Name becomes that value as it is, with no
        // capitalisation.
        var placementText = RoomCompensationMapper.GetPlacementText(Placement);

        if (!string.IsNullOrEmpty(placementText))
        {
            // Upper-cases only the first character and leaves the rest unchanged. For example, "on
            // the floor" becomes "On the floor". ToUpper uses the current culture.
            placementText = char.ToUpper(placementText[0]) + placementText[1..];
        }

        Name = placementText;
    }
}
