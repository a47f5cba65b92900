/*
 * Builds a showcase page of list cells. There are command cells with different mixes of title,
 * value, images, subtitle and product icon, plus multi-command, multiline, checkbox, switch,
 * radio, multiroom and music cells. Every cell is created once in the constructor from fixed text
 * and, for product and multiroom cells, from the first product of the injected list. Two cells
 * carry behaviour. The value switch updates its own value title on toggle, and the radio group's
 * selection event writes into ChoosenRadio, which the page can bind to show the current choice.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Models.RalvinexDesignSystem.Models;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Exceptions;
using OneApp.Utilities.Messaging;
using System;
using System.Linq;
using OneApp.ViewModels.Multiroom;
using OneApp.Core.Models.Multiroom;
using OneApp.Controls.ViewModels.Media;
using System.Collections.Generic;
using Object = OneApp.Core.Generated.API.Object;
using OneApp.Controls.ViewModels.Common;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms
{
    /// <summary>
    /// Showcase page for list cells. With no product in productList the product cells show none
    /// and the multiroom cells an empty one.
    /// </summary>
    public class FormsListItemsViewModel : ContentArchetypeViewModel
    {
        public FormsListItemsViewModel(IProductList productList)
        {
            PageTitle = "List items";

            SimpleTitle = new CommandActionCellViewModel("Simple title", null, leftImage: ImageType.Dranolor);
            TitleAndValue = new CommandActionCellViewModel("Title and value", null, null, null, "Value");
            TitleValueAndImage = new CommandActionCellViewModel("Title, value and image", null, ImageType.Dranolor, null, "Value");
            ImageAndTitle = new CommandActionCellViewModel("Image and title", null, ImageType.Add);
            LeftImage = new CommandActionCellViewModel("Image and title", null, ImageType.Dranolor, ImageType.BeovisionInfo);
            // Combines both images, a value and a subtitle, and passes isEnabled: false, so this
            // cell is built disabled.
            All = new CommandActionCellViewModel("All", null, ImageType.Dranolor, ImageType.BeovisionInfo, "Value", isEnabled: false) { SubTitle = "Subtitle"};
            // Each product cell makes its own FirstOrDefault call on productList.Products rather
            // than sharing one looked-up value.
            Product = new CommandActionCellViewModel("Product", null, ImageType.Dranolor) { ProductImageType = ProductImageType.Icon, ProductInfo = productList.Products.FirstOrDefault()?.ProductInfo };
            ProductAll = new CommandActionCellViewModel("Product all", null, ImageType.Dranolor, null, "Value", isEnabled: false) { ProductImageType = ProductImageType.Icon, ProductInfo = productList.Products.FirstOrDefault()?.ProductInfo, SubTitle = "Subtitle" };
            // Both actions run DoNothing, so tapping either icon executes a command with no
            // effect.
            MultiCommand = new MultiCommandActionCellViewModel("Multicommand", new List<MultiCommandActionCellViewModel.MultiCommandAction>
            {
                new MultiCommandActionCellViewModel.MultiCommandAction( ImageType.MoreInfo, new RelayCommand(DoNothing)),
                new MultiCommandActionCellViewModel.MultiCommandAction( ImageType.OpenLink, new RelayCommand(DoNothing))
            });

            MultiLineInfo = new MultilineInfoActionCellViewModel("Multiline info", "some text\nForMultiline", "Value");
            Checkbox = new CheckboxActionCellViewModel("Checkbox", true);
            ProductCheckbox = new CheckboxActionCellViewModel("Product checkbox", false) { ProductImageType = ProductImageType.Icon, ProductInfo = productList.Products.FirstOrDefault()?.ProductInfo };
            Switch = new SwitchActionCellViewModel("Switch", true);
            SwitchWithDescription = new SwitchWithDescriptionActionCellViewModel("Switch with description", true, "Description");
            ProductSwitch = new SwitchActionCellViewModel("Product switch", true) { ProductImageType = ProductImageType.Icon, ProductInfo = productList.Products.FirstOrDefault()?.ProductInfo, SubTitle = "Subtitle" };
            // On toggle, the command receives the cell itself and copies its Value into
            // ShowValueTitle. Both trailing constructor arguments are false.
            ValueSwitch = new ValueSwitchActionCellViewModel("Value switch", "The Value", false, false)
            {
                ToggledCommand = new RelayCommand<ValueSwitchActionCellViewModel>(vm => vm.ShowValueTitle = vm.Value)
            };
            // A standalone radio cell that is not added to RadioGroup below.
            RadioCell = new RadioActionCellViewModel("1", "Test radio", false);
            // The collection initializer calls the group's Add once per cell, in order. Only Test
            // 2 passes true, which matches the initial ChoosenRadio.
            RadioGroup = new RadioGroupViewModel("")
            {
                new RadioActionCellViewModel("Test 1", "Test 1"),
                new RadioActionCellViewModel("Test 2", "Test 2", true),
                new RadioActionCellViewModel("Test 3", "Test 3"),
                new RadioActionCellViewModel("Test 4", "Test 4"),
                new RadioActionCellViewModel("Test 5", "Test 5", false) { SubTitle = "hurdur", IsNotificationDotVisible = true, LeftImage = ImageType.Details }
            };
            // The handler is attached only after the cells are added, so any event raised while
            // adding them is not handled here. From then on, each selection change writes its
            // string into ChoosenRadio.
            RadioGroup.RadioSelectionHasChanged += RadioGroup_ValueChanged;

            // Like the cells above, these read the first product through ?.; an empty product list
            // gives them an empty product, as the cell reads its name. The four cells share one
            // product and differ only in state.
            var multiroomProduct = productList.Products.FirstOrDefault()?.ProductInfo ?? new();
            MultiroomCellDisconnected = new MultiroomActionCellViewModel(multiroomProduct, MultiroomState.Disconnected);
            MultiroomCellConnected = new MultiroomActionCellViewModel(multiroomProduct, MultiroomState.Connected);
            MultiroomCellConnecting = new MultiroomActionCellViewModel(multiroomProduct, MultiroomState.Connecting);
            MultiroomCellDisabled = new MultiroomActionCellViewModel(multiroomProduct, MultiroomState.AddProductsToExtendMultiroom);

            // The music cell is filled by MakeMusicItem with a fixed image, fixed text and two
            // tags.
            MusicListCellVM = MakeMusicItem();
        }

        public string InteractiveCellsText => "Interactive";
        public CommandActionCellViewModel SimpleTitle { get; }
        public string RadioCellText => "Radio cells";
        public string MultiroomCells => "Multiroom cells";
        public CommandActionCellViewModel TitleAndValue { get; }
        public CommandActionCellViewModel TitleValueAndImage { get; }
        public CommandActionCellViewModel ImageAndTitle { get; }
        public CommandActionCellViewModel LeftImage { get; }
        public CommandActionCellViewModel All { get; }
        public CommandActionCellViewModel Product { get; }
        public CommandActionCellViewModel ProductAll { get; }
        public MultiCommandActionCellViewModel MultiCommand { get; }
        public MultilineInfoActionCellViewModel MultiLineInfo { get; }
        public CheckboxActionCellViewModel Checkbox { get; }
        public CheckboxActionCellViewModel ProductCheckbox { get; }
        public SwitchActionCellViewModel Switch { get; }
        public SwitchActionCellViewModel ProductSwitch { get; }
        public SwitchWithDescriptionActionCellViewModel SwitchWithDescription { get; }
        public ValueSwitchActionCellViewModel ValueSwitch { get; }
        public RadioActionCellViewModel RadioCell { get; }
        public RadioGroupViewModel RadioGroup { get; }
        public MultiroomActionCellViewModel MultiroomCellDisconnected { get; }
        public MultiroomActionCellViewModel MultiroomCellConnected { get; }
        public MultiroomActionCellViewModel MultiroomCellConnecting { get; }
        public MultiroomActionCellViewModel MultiroomCellDisabled { get; }
        public MediaListItemCellViewModelBase MusicListCellVM { get; }
        public MediaListItemCellViewModelBase ArtistListCellVM { get; }

        public string ButtonCells => "Button cells";

        public string ButtonCell => "Button cell";

        public string SmallButtonCell => "Small button cell";

        /// <summary>
        /// Starts at Test 2, the item RadioGroup preselects, so a bound label agrees with the group
        /// before the first change.
        /// </summary>
        private string _choosenRadio = "Test 2";
        public string ChoosenRadio
        {
            get => _choosenRadio;
            // Goes through the base class's Set, unlike the read-only cell properties, so a
            // selection change can reach bindings.
            set => Set(ref _choosenRadio, value);
        }

        /// <summary>
        /// e is the string the group reports for the new selection. It replaces ChoosenRadio as is,
        /// with no check.
        /// </summary>
        private void RadioGroup_ValueChanged(object sender, string e)
        {
            ChoosenRadio = e;
        }

        private void DoNothing()
        { }

        /// <summary>
        /// Builds the music cell by filling the sub view models it exposes: an image URL, a title,
        /// a description, and two tags that share the Browse icon. The tags are appended to
        /// TagsVM.Tags, so they come after any tags a new cell already holds.
        /// </summary>
        private MusicListItemCellViewModel MakeMusicItem()
        {
            var item = new MusicListItemCellViewModel();
            item.ImageVM.ImageUrl = "https://images.pexels.com/photos/18622543/pexels-photo-18622543/free-photo-of-lys-hav-morgengry-landskab.jpeg";
            item.TitleVM.Text = "Title...";
            item.DescriptionVM.Text = "Description...";
            var tag1 = new TagViewModel("Tracks 100", Core.Models.FontImage.FontImageEnum.Browse);
            var tag2 = new TagViewModel("Explicit", Core.Models.FontImage.FontImageEnum.Browse);
            item.TagsVM.Tags.Add(tag1);
            item.TagsVM.Tags.Add(tag2);
            return item;
        }
    }
}
