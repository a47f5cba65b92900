/*
 * A radio-selectable list item that hands its name and information to the base constructor and
 * adds only the voice assistant type it stands for.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using OneApp.Core.Models.Product;
using OneApp.Core.Services;
using OneApp.Core.Utils;
using OneApp.Core.ViewModels.Base;
using OneApp.Utilities;
using OneApp.ViewModels.Media.Base;

namespace OneApp.PageModels.Features.ProductSetup.Google
{
    public class VoiceAssistantItemViewModel : RadioSelectableViewModelBase
    {
        public VoiceAssistantItemViewModel(string name, string information) : base (name, information)
        {

        }

        /// <summary>
        /// The constructor never sets this, so it keeps its default until a caller assigns it.
        /// </summary>
        public VoiceAssistantType VoiceAssistantType { get; set; }
    }
}
