/*
 * Reads which speakers a JalnoRoEdge product has enabled and turns that into three sound-direction
 * choices, which it stores on the setup parameters for later steps. Any other product type, or no
 * product at all, skips the whole current phase. The mapping is fixed: all speakers means Wide,
 * front speakers means Focused and rear speakers means Surround, so at most one item is marked
 * selected.
 */
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Sound.Edge;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Edge
{
    public class GetDirectionalSoundValuesTask : SetupTask<List<SoundDirectionItem>>
    {
        public GetDirectionalSoundValuesTask(IAppLoader appLoader)
            : base(appLoader)
        {
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters,
            SetupExecutionContext executionContext,
            CancellationToken cancellationToken = default)
        {
            // Get current/enabled sound settings
            // JalnoRoEdge only
            if (parameters.Product?.ProductType != ProductTypeFactory.AllProducts.JalnoRoEdge)
            {
                // A null product also ends up here, because its product type reads as null and so
                // never equals JalnoRoEdge.
                executionContext.SkipCurrentPhase = true;
                return;
            }

            if (parameters.Product == null)
            {
                executionContext.SkipCurrentPhase = true;
                return;
            }

            EnabledSpeakers enabledSpeakers = await parameters.Product.Sound.GetSpeakersEnabledAsync();

            // Example: FrontSpeakers gives Wide false, Focused true and Surround false; a value
            // other than these three leaves all three false.
            List<SoundDirectionItem> soundSoundDirectionItems = new()
            {
                new SoundDirectionItem(EdgeSoundDirectionType.Wide, enabledSpeakers == EnabledSpeakers.AllSpeakers),
                new SoundDirectionItem(EdgeSoundDirectionType.Focused, enabledSpeakers == EnabledSpeakers.FrontSpeakers),
                new SoundDirectionItem(EdgeSoundDirectionType.Surround, enabledSpeakers == EnabledSpeakers.RearSpeakers),
            };

            parameters.EnabledSpeakers = soundSoundDirectionItems;
        }
    }
}
