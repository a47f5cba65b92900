/*
 * Makes sure the speakers of a stereo pair carry the same listening modes, and resets them from
 * cloud defaults when they differ. It does nothing when the product's capabilities report no
 * Mozart listening modes for its software version. On a mismatch, all existing modes are deleted,
 * default tone touch presets are read from the repository and turned into modes numbered from 1,
 * and those modes are created on every speaker with one full retry. The resulting list is stored
 * on the setup parameters only when a run fully succeeds.
 */
using OneApp.Application.Helpers;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models;
using OneApp.Application.Models.ProductSetup;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.ToneTouch;
using OneApp.Logging;
using SetupProduct = OneApp.Application.Models.ProductSetup.SetupProduct;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningModes
{
    public class CreateListeningModesForStereoPairTask : SetupTask<bool>
    {
        // Delay is needed for the rest of the MB3 product setup
        // Without it, listening modes are created, but the 'create listening modes' start to respons with error 400.
        // Step through and try to run this task again to see how the request get an error 400 when hitting the Delay statement.
        // The delay is also needed so not to set the listening mode "inside" the one made just before (and the create reques 400 error kicks in).
        private const int Delay = 300;
        private readonly IRepository _repository;
        private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CreateListeningModesForStereoPairTask));

        public CreateListeningModesForStereoPairTask(
            IAppLoader appLoader,
            IRepository repository,
            ISpeakerLinkGroupManager speakerLinkGroupManager)
            : base(appLoader)
        {
            _repository = repository;
            _speakerLinkGroupManager = speakerLinkGroupManager;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters,
            SetupExecutionContext executionContext,
            CancellationToken cancellationToken = default)
        {
            bool setupCapabilitiesProductHasListeningModes = parameters.Product.ProductType.Capabilities.SoundCapabilities
                .HasMozartListeningModesOnProduct(parameters.Product.ProductInfo.ProductSoftwareVersion());

            if (!setupCapabilitiesProductHasListeningModes)
            {
                return;
            }

            // The secondaries are worked out from the primary, so the primary has to be determined
            // first.
            IProduct primaryProduct = _speakerLinkGroupManager.DeterminePrimaryProduct(parameters.Product, parameters.SpeakerLinkPairGroup);

            List<IProduct> secondarySpeakers = await _speakerLinkGroupManager.DetermineSecondarySpeakersAsync(parameters, primaryProduct);

            // This starts as true so that a null or empty primary list, or one whose first mode
            // name contains "Built", leads to a reset.
            bool hasListeningModeMismatch = true;

            List<Core.Models.Product.SoundMode.ListeningMode> primaryListeningModes = await primaryProduct.ListeningMode.GetAvailableListeningModesAsync();

            if (primaryListeningModes?.Any() == true && !primaryListeningModes.First().Name.Contains("Built"))
            {
                // From here the lists count as matching until some secondary shows otherwise, so
                // with no secondaries the current modes are kept.
                hasListeningModeMismatch = false;

                // To create a correct list of tone touch presets, they have to be the same on the secondary speakers.
                foreach (IProduct secondarySpeaker in secondarySpeakers)
                {
                    List<Core.Models.Product.SoundMode.ListeningMode> secondaryListeningModes =
                        await secondarySpeaker.ListeningMode.GetAvailableListeningModesAsync();

                    // check count
                    if (secondaryListeningModes?.Count != primaryListeningModes.Count)
                    {
                        // A null list on a secondary also counts as a mismatch, because null never
                        // equals the primary's count.
                        hasListeningModeMismatch = true;
                        _logger.Info("There is a mismatch in number of listening modes. Going to reset listening modes.");
                        break;
                    }

                    // check name mismatch
                    if (primaryListeningModes.Any(pl => secondaryListeningModes
                            .FirstOrDefault(sl => pl.Id == sl.Id)?.Name != pl.Name))
                    {
                        // Modes are matched by id: primary [1 "A", 2 "B"] against secondary [1
                        // "A", 2 "C"] fails on id 2, and a primary id that the secondary lacks
                        // fails too, because the lookup gives a null name.
                        hasListeningModeMismatch = true;
                        _logger.Info("There is a mismatch in the listening modes. Going to reset listening modes.");
                        break;
                    }
                }
            }

            if (!hasListeningModeMismatch) // listening modes are not empty, and they're the same on both speakers. current listening mode list is okay
            {
                _logger.Info("Listening modes are okay - not going to reset.");
                return;
            }

            // delete in stereo pair backwards compatible
            _logger.Info("Deleting all existing listening modes on primary and secondaries");
            // With a null primary list, deletion is skipped for every speaker, secondaries
            // included, and the defaults are still created.
            if (primaryListeningModes != null)
            {
                await DeleteExistingListeningModesAsync(primaryListeningModes, primaryProduct, secondarySpeakers);
            }

            // reading from backend
            _logger.Info("Reading default listening modes from the cloud");
            // A product type without a tone touch name is looked up with an empty string instead
            // of null.
            var defaultLm = await _repository.GetDefaultToneTouchPresetsAsync(primaryProduct.ProductType.ToneTouchProductTypeName ?? string.Empty);
            _logger.Info($"Found {defaultLm?.ToneTouchPresets.Count} default listening modes");

            // create listening modes
            if (defaultLm != null)
            {
                var mozartListeningModes = new List<Core.Models.Product.SoundMode.ListeningMode>();
                // Ids follow preset order starting from 1, so three presets become modes 1, 2 and
                // 3, whatever the ids of the deleted modes were.
                int id = 1;
                foreach (ToneTouchData toneTouchPresetDto in defaultLm.ToneTouchPresets)
                {
                    mozartListeningModes.Add(CreateListeningMode(toneTouchPresetDto, id));
                    id++;
                }

                // A false result means at least one create call failed on some speaker, and the
                // retry then sends the whole list again, including modes that already succeeded.
                bool isCreatedSuccesfully = await CreateListeningModesAsync(mozartListeningModes, primaryProduct, secondarySpeakers);

                if (!isCreatedSuccesfully)
                {
                    _logger.Info("Failed to create all listening modes successfully on primary and secondaries.");

                    // retry if some listening modes where not correctly created
                    isCreatedSuccesfully = await CreateListeningModesAsync(mozartListeningModes, primaryProduct, secondarySpeakers);
                }

                if (isCreatedSuccesfully)
                {
                    // When the retry also fails, MozartListeningModes stays unset and the task
                    // still ends without an error.
                    parameters.MozartListeningModes = mozartListeningModes;
                }
            }
        }

        /// <summary>
        /// Creates each mode on the primary and then on each secondary, carrying on past failures
        /// so every speaker gets every mode attempted; it returns true only if every call
        /// succeeded.
        /// </summary>
        private async Task<bool> CreateListeningModesAsync(
            List<Core.Models.Product.SoundMode.ListeningMode> mozartListeningModes,
            IProduct primaryProduct,
            List<IProduct> secondarySpeakers)
        {
            bool finishedSuccesfully = true;

            foreach (Core.Models.Product.SoundMode.ListeningMode mozartListeningMode in mozartListeningModes)
            {
                _logger.Info("Creating " + mozartListeningMode.Name + " listening mode on primary and secondaries");

                var listeningModeIdResult =
                    await primaryProduct.ListeningMode.CreateNewListeningModeAsync(mozartListeningMode);

                if (!listeningModeIdResult)
                {
                    _logger.Warn("Failed to create " + mozartListeningMode.Name + " on primary speaker");
                    finishedSuccesfully = false;
                }

                foreach (IProduct secondarySpeaker in secondarySpeakers)
                {
                    // Each secondary call first waits for Delay, so three modes on two secondaries
                    // add six waits, about 1.8 seconds per pass.
                    await Task.Delay(Delay);
                    var listeningModeIdResultOnSecondary =
                        await secondarySpeaker.ListeningMode.CreateNewListeningModeAsync(mozartListeningMode);

                    if (!listeningModeIdResultOnSecondary)
                    {
                        _logger.Warn("Failed to create " + mozartListeningMode.Name + " on secondary speaker: " + secondarySpeaker.FriendlyName);
                        finishedSuccesfully = false;
                    }
                }
            }

            return finishedSuccesfully;
        }

        /// <summary>
        /// Deletes the primary's modes by id, then fetches each secondary's current list and
        /// deletes those modes, pausing for Delay before each delete.
        /// </summary>
        private async Task DeleteExistingListeningModesAsync(
            List<Core.Models.Product.SoundMode.ListeningMode> existingOnPrimary,
            IProduct primaryProduct,
            List<IProduct> secondarySpeakers)
        {
            // delete all mozart listening modes on primary
            foreach (int id in existingOnPrimary.Select(existingListeningMode => existingListeningMode.Id))
            {
                // The primary's ids come from the list read before the mismatch check, not from a
                // fresh read.
                await Task.Delay(Delay);
                await primaryProduct.ListeningMode.DeleteListeningModeAsync(id);
            }

            // delete all mozart listening modes on secondaries
            foreach (IProduct secondarySpeaker in secondarySpeakers)
            {
                // get existing listening modes
                List<Core.Models.Product.SoundMode.ListeningMode> existingOnSecondary =
                    await secondarySpeaker.ListeningMode.GetAvailableListeningModesAsync();

                // delete existing listening modes on secondaries
                foreach (int id in existingOnSecondary.Select(mozartListeningMode => mozartListeningMode.Id))
                {
                    // Product quite often switches off and on in the middle of this task...
                    await Task.Delay(Delay);
                    await secondarySpeaker.ListeningMode.DeleteListeningModeAsync(id);
                }
            }
        }

        /// <summary>
        /// Wide directivity stays Wide and any other direction becomes Narrow, and X, Y and Z are
        /// narrowed to float. The id is passed as both of the helper's first two arguments, and
        /// multichannel stays true because the caller never passes it.
        /// </summary>
        private Core.Models.Product.SoundMode.ListeningMode CreateListeningMode(ToneTouchData presetDto, int id, bool multichannel = true)
        {
            var directivity = presetDto.Direction == ToneTouchData.DirectivityState.Wide
                ? Core.Models.Product.Configurations.DirectivityState.Wide
                : Core.Models.Product.Configurations.DirectivityState.Narrow;

            return ListeningModeHelper.CreateMozartListeningMode(id, id, presetDto.Name, (float)presetDto.X, (float)presetDto.Y, (float)presetDto.Z, directivity, null, multichannel);
        }
    }
}
