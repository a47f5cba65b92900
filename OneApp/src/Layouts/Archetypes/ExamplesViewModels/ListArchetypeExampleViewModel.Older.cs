/*
 * Sets up the list example page. It gives the header formatted text with one tag, picks the
 * title-with-header list type and an image header, builds a mute quick action, and fills the
 * footer with three buttons and a visible border.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Enums;
using OneApp.Core.Localization;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.Layouts.Archetypes.ExamplesViewModels;

public class ListArchetypeExampleViewModel : ListArchetypeModel
{
    public ListArchetypeExampleViewModel()
    {
        PageTitle = "List Archetype";

        // The single tag has empty text, the FileProtocol type and an action that does nothing.
        FormattedText = new FormattedText("This is acommon text archetype the information is set as backdrop header",
        [
            new SpecialTag(string.Empty, TextTagType.FileProtocol, (action) => { })
        ]);

        // ListArchetypeExample reads this value. Only TitleWithHeader makes it add the extra "More
        // header" info cell to the header.
        ListArchetypeType = ListArchetypeTypesEnum.TitleWithHeader;
        HeaderElementsType = HeaderElementsEnum.ImageHeader;

        // The mute label is looked up by the key "muteButton".
        var quickActionModel = new QuickActionViewModel(new RelayCommand(() => EmptyCommand()), Core.Models.Images.ImageType.VolumeUp, TulipStringService.GetString("muteButton"));

        // All three buttons use the container style with the text "ok". None of them is given a
        // command here.
        FooterViewModel.UseThreeButtons
        (
            TertiaryButton: new ButtonViewModel
            {
                Type = ButtonViewModelTypeEnum.TextWithContainer,
                Text = "ok"
            },
            PrimaryButton: new ButtonViewModel
            {
                Type = ButtonViewModelTypeEnum.TextWithContainer,
                Text = "ok"
            },
            SecondaryButton: new ButtonViewModel
            {
                Type = ButtonViewModelTypeEnum.TextWithContainer,
                Text = "ok"
            }
        );

        IsFooterBorderVisible = true;
    }

    /// <summary>
    /// This is a test method to get a running example.
    /// </summary>
    private void EmptyCommand() { }
}
