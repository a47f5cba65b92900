/*
 * Switch link for Alexa on portable products. On load it reads the voice assistant status once and
 * then follows status change events, showing on only when the status is Accepted. Toggling the
 * switch writes Accepted when on and Enabled when off. Products that are not portable, or that
 * have no voice assistant, get no status updates, and toggles on a non-portable product are
 * ignored.
 */
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Links.Base;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.ViewModels.ProductControl.Links
{
    public class ProductControlAlexaLinkViewModel : ProductControlSwitchLinkBaseViewModel
    {
        public ProductControlAlexaLinkViewModel(Core.Interfaces.IProduct product) : base(FeatureResources.FavouriteAlexa, product)
        {

        }

        public override void OnLoad()
        {
            if (Product is IPortableProduct portableProduct && portableProduct.VoiceAssistant != null)
            {
                // Runs only if voice assistant data exists. A failed result leaves the switch
                // unchanged, while a successful result with no value reads as off.
                portableProduct.VoiceAssistant.VoiceAssistantData?.UpdateWhenDone(gvaResult =>
                {
                    if (gvaResult.IsSuccess)
                    {
                        Value = gvaResult.Value?.VoiceAssistantStatus == VoiceAssistantStatusEnum.Accepted;
                    }
                });

                portableProduct.VoiceAssistant.VoiceAssistantDataChanged += OnVoiceAssistanDataChanged;
            }

            ValueChanged += OnAlexaStateChanged;

            base.OnLoad();
        }

        public override void OnUnload()
        {
            if (Product is IPortableProduct portableProduct && portableProduct.VoiceAssistant != null)
            {
                portableProduct.VoiceAssistant.VoiceAssistantDataChanged -= OnVoiceAssistanDataChanged;
            }

            ValueChanged -= OnAlexaStateChanged;

            base.OnUnload();
        }

        /// <summary>
        /// Handler that the load step attaches to VoiceAssistantDataChanged; unload detaches it
        /// using the same method reference.
        /// </summary>
        private void OnVoiceAssistanDataChanged(object sender, Core.Models.VoiceAssistant.VoiceAssistantData e) 
        {
            Value = e.VoiceAssistantStatus == VoiceAssistantStatusEnum.Accepted;
        }

        private async void OnAlexaStateChanged(object sender, bool e)
        {
            if (Product is IPortableProduct portableProduct)
            {
                try
                {
                    // Every status other than Accepted shows as off, but switching off always
                    // writes Enabled.
                    await portableProduct.VoiceAssistant.SetVoiceAssistantStateAsync(Value ? VoiceAssistantStatusEnum.Accepted : VoiceAssistantStatusEnum.Enabled);
                }
                catch (System.Exception)
                {
                    // The product may have gone away; the status is read again on the next load.
                }
            }
        }
    }
}
