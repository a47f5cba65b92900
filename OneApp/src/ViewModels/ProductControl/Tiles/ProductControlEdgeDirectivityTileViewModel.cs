/*
 * A three-button tile that lets the user choose which speakers of a product play, with button
 * indices 0, 1 and 2 standing for left, omni and right. When it initializes, it reads the current
 * setting from the product's sound interface, selects the matching button and shows its label.
 * When the user picks a button, it updates the label and writes the new setting back to the
 * product.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product.Sound.Edge;
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.ViewModels.ProductControl.Tiles
{
    public class ProductControlEdgeDirectivityTileViewModel : ProductControlThreeButtonTileBaseViewModel
    {
        public ProductControlEdgeDirectivityTileViewModel(IProduct product, int columns = 2)
            : base(product, columns)
        {
        }

        public override FontImageEnum? FirstImage { get => FontImageEnum.EdgeVolume; }

        public override FontImageEnum? SecondImage { get => FontImageEnum.EdgeBasicBass; }

        public override FontImageEnum? ThirdImage { get => FontImageEnum.EdgeBasicTreble; }

        public override async void SetSelected(int i)
        {
            base.SetSelected(i);
            // The label changes before the awaited write, so the message appears without waiting
            // for the product.
            MessageController?.SetMessage(IdToText(i));

            EnabledSpeakers enabledSpeakers = IdToType(i);
            await Product.Sound.SetEnabledSpeakersAsync(enabledSpeakers);
        }

        public override async void OnInitialize()
        {
            if (Product != null)
            {
                // An unrecognised speaker value selects index 0, the Left button.
                SelectedId = TypeToId(await Product.Sound.GetSpeakersEnabledAsync());
                MessageController?.SetMessage(IdToText(SelectedId));
            }

            // When Product is set, this line runs only after the awaited read finishes, after
            // OnInitialize has already returned to its caller.
            base.OnInitialize();
        }

        private int TypeToId(EnabledSpeakers enabledSpeakers)
        {
            return enabledSpeakers switch
            {
                EnabledSpeakers.Left => 0,
                EnabledSpeakers.Omni => 1,
                EnabledSpeakers.Right => 2,
                _ => 0
            };
        }

        /// <summary>
        /// This is the reverse of TypeToId for indices 0 to 2, and any other index also falls back
        /// to Left.
        /// </summary>
        private EnabledSpeakers IdToType(int id)
        {
            return id switch
            {
                0 => EnabledSpeakers.Left,
                1 => EnabledSpeakers.Omni,
                2 => EnabledSpeakers.Right,
                _ => EnabledSpeakers.Left
            };
        }

        /// <summary>
        /// An out-of-range index gives an empty message rather than the Left label.
        /// </summary>
        private string IdToText(int id)
        {
            return id switch
            {
                0 => FeatureResources.EdgeSetupSoundDirectionTypeLeft,
                1 => FeatureResources.EdgeSetupSoundDirectionTypeOmni,
                2 => FeatureResources.EdgeSetupSoundDirectionTypeRight,
                _ => string.Empty
            };
        }
    }
}
