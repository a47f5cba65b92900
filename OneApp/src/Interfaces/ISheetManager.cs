/*
 * Extends the base sheet manager with one display method per app sheet, covering product setup,
 * hero and list sheets, media actions, stereo pairing, input and sweet-spot sheets. Some methods
 * return a plain Task. Others return the user's outcome when the task completes, such as a
 * selected cell, a string, a role or a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Graphics;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.Products;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.ViewModels.ProductControl.SweetSpot;
using OneApp.ViewModels.ProductSelect;
using OneApp.ViewModels.Sheet;

namespace OneApp.Interfaces;

/// <summary>
/// Inherits ISheetManagerBase, so callers of this interface also get the members declared there.
/// </summary>
public interface ISheetManager : ISheetManagerBase
{
    /// <summary>
    /// The command takes an IFoundProduct, the same element type as foundProducts, so it can
    /// receive one of the listed products.
    /// </summary>
    Task DisplayProductSetupSelectorSheetAsync(ProductSetup setup, RelayCommand<IFoundProduct> command, List<IFoundProduct> foundProducts);

    Task DisplayImpersonationOverlaySheetAsync(IImpersonationManager personationManager);

    Task DisplayHeroPatchNotesSheetAsync(HeroPatchNotesSheetModel model);

    Task DisplayHeroIntroductionSheetAsync(HeroIntroductionSheetModel model);

    /// <summary>
    /// The result is a nullable role, so callers must handle null. It also takes an ISheetManager
    /// argument even though it is one itself. The roles argument defaults to null.
    /// </summary>
    Task<SpeakerGroupMemberRole?> DisplaySpeakerRoleSheetAsync(SpeakerItem speaker, SpeakerGroupMemberRole role, ISheetManager sheetManager, List<SpeakerGroupMemberRole> roles = null);

    /// <summary>
    /// The WeChat authentication manager is passed on each call, together with the content strings
    /// and images, and the call yields a bool.
    /// </summary>
    Task<bool> DisplayWeChatSheetAsync(
        string title,
        List<ImageType> images,
        string description,
        string metaText,
        string buttonText,
        bool isEligibleForCompetition,
        IWeChatAuthenticationManager weChatAuthenticationManager);

    Task DisplayExternalSpeakerSwitchExplanationAsync();

    Task DisplayNewProductSheetAsync(SetupReadyProduct productPair, bool imageOnly = false);
    Task DisplayHeroAnimationListSheetAsync(HeroAnimationListSheetModel model);
    Task DisplayListSheetAsync(ListSheetModel model, bool isLongList = false);
    /// <summary>
    /// Returns the selected cell; originBounds defaults to null, which leaves placement to the
    /// implementation.
    /// </summary>
    Task<SelectableCellViewModel> DisplayHeroListSheetAsync(HeroListSheetModel model, Rect? originBounds = default);

    Task<bool> DisplayMyProductsSheetAsync(MyProductsSheetViewModel model);

    Task<bool> DisplayMyProductsLocationsSheetAsync(MyProductsLocationsSheetViewModel model);

    Task DisplayMediaActionsSheetAsync(MediaActionsSheetModel model);
    Task DisplayMediaAssignFavoriteToSpeakerSheetAsync(AssignFavoriteToSpeakerSheetModel model);

    /// <summary>
    /// Trigger to dismiss the currently active (top) sheet
    /// </summary>
    Task DismissActiveSheetAsync();

    /// <summary>
    /// Displays a select list bottom sheet
    /// </summary>
    Task<string> DisplaySelectListAsync(string title, List<string> options, string selectedOption, bool showRightImage = true, string description = null, string descriptionMeta = null, bool isLongList = false);

    /// <summary>
    /// Overload of the string select list: the options are command cells and the chosen cell is
    /// returned. It has no selectedOption or showRightImage parameters.
    /// </summary>
    Task<CommandActionCellViewModel> DisplaySelectListAsync(string title, List<CommandActionCellViewModel> options, string description = null, string descriptionMeta = null, bool isLongList = false);
    
    /// <summary>
    /// Displays a list of Radio options in a sheet with a Title
    /// </summary>
    Task<RadioActionCellViewModel> DisplayRadioSelectListAsync(string title, RadioGroupViewModel group);

    Task<string> DisplayAtmosphereFavouriteSheetAsync(AtmosphereFavouriteSheetViewModel viewModel);

    Task<RadioActionCellViewModel> DisplayHeroBaldwinStereoSheetAsync(PortableStereoPairSheetModel model);

    Task DisplayEditPortableStereoSheetAsync(EditPortableStereoPairSheetViewModel model);

    Task<string> DisplayInputSheetAsync(InputSheetModel model);

    Task<bool> DisplayHeroContentSheetAsync(HeroContentSheetModel model);

    Task<bool> DisplayFlexibleSweetSpotExperienceSheetAsync(FlexibleSweetSpotExperienceSheetModel model);
}
