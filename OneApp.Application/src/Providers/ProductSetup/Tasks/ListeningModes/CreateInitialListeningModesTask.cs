/*
 * Adds the product's default listening modes when it first runs setup, reading cloud ToneTouch
 * presets and creating them on the product one by one. It does anything only when the product
 * reports Mozart listening mode support and is a Jalnoro_A5 or Seoul running software below 3.4.
 * Each preset becomes a ListeningMode with consecutive ids from 100 and speaker presets from 1.
 * Creation requests are spaced out and retried once, and on Seoul a created mode named "Social" is
 * then made active.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Loading;
using OneApp.Logging;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Core.Models.Product.ToneTouch;
using OneApp.Application.Factories;
using OneApp.Mozart.Helpers;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningModes;

public class CreateInitialListeningModesTask(IAppLoader appLoader, IRepository repository)
    : SetupTask<bool>(appLoader)
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("CreateInitialListeningModesTask");
    private const int Delay = 300;
    
    private readonly IRepository _repository = repository;

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        if (!parameters.Product.ProductType.Capabilities.SoundCapabilities.HasMozartListeningModesOnProduct(parameters.Product.ProductInfo.ProductSoftwareVersion()))
            return;

        // Because && binds tighter than ||, this returns when the product is neither Jalnoro_A5
        // nor Seoul, or when its software version is 3.4 or higher; only A5 or Seoul below 3.4
        // continue.
        if (!parameters.Product.ProductType.Equals(ProductTypeFactory.AllProducts.Jalnoro_A5)
            && !parameters.Product.ProductType.Equals(ProductTypeFactory.AllProducts.Seoul)
            || parameters.Product.ProductInfo.ProductSoftwareVersion() >= new Version(3, 4))
        {
            return;
        }

        _logger.Info("Reading default listening modes from the cloud");
        // A null ToneTouch product type name is sent as an empty string instead.
        var modes = await _repository.GetDefaultToneTouchPresetsAsync(parameters.Product.ProductType.ToneTouchProductTypeName ?? string.Empty);

        _logger.Info($"Found {modes?.ToneTouchPresets.Count} default listening modes");

        var isA5 = parameters.Product.ProductType.Equals(ProductTypeFactory.AllProducts.Jalnoro_A5);
        
        if (modes != null)
        {
            var mozartSoundModes = new List<ListeningMode>();

            // Ids start at 100 and speaker presets at 1, each growing by one per preset.
            var id = 100;
            var speakerPreset = 1;

            // Select is lazy and its lambda captures id and speakerPreset, so each mode is built
            // only when the loop asks for it, after the previous increments: three presets give
            // ids 100, 101, 102 with speaker presets 1, 2, 3. multichannel is always false here.
            foreach (var listeningMode in modes.ToneTouchPresets.Select(toneTouchPresetDto => CreateListeningMode(toneTouchPresetDto, id, speakerPreset, false, isA5)))
            {
                mozartSoundModes.Add(listeningMode);
                id++;
                speakerPreset++;
            }

            foreach (var mozartListeningMode in mozartSoundModes)
            {
                // Waits 300 ms before every creation request, including the first.
                await Task.Delay(Delay);
                var modeCreation = await parameters.Product.ListeningMode.CreateNewListeningModeAsync(mozartListeningMode);
                // A failed creation is retried exactly once; if the retry also fails the mode is
                // skipped with no further log.
                if (!modeCreation)
                {
                    _logger.Info("Failed to create listening mode on Mozart");
                    modeCreation = await parameters.Product.ListeningMode.CreateNewListeningModeAsync(mozartListeningMode);
                }
                // Only on Seoul, and only when the mode was created, a mode named exactly "Social"
                // becomes the active listening mode.
                if(modeCreation && mozartListeningMode.Name == "Social" && parameters.Product.ProductType.Equals(ProductTypeFactory.AllProducts.Seoul))
                {
                    await parameters.Product.ListeningMode.SetActiveListeningModeAsync(mozartListeningMode.Id);
                }
            }
        }
    }

    private ListeningMode CreateListeningMode(ToneTouchData presetDto, int id, int speakerPreset, bool multichannel = true, bool isA5 = false)
    {
        // With isA5 set and multichannel false, Static maps to World and Dynamic to Everything;
        // other products keep Static or Dynamic, and any other direction gives None.
        var movementType = presetDto.Direction switch
        {
            ToneTouchData.DirectionName.Static => isA5 ? multichannel ? DirectivityState.Static : DirectivityState.World : DirectivityState.Static,
            ToneTouchData.DirectionName.Dynamic => isA5 ? multichannel ? DirectivityState.Dynamic : DirectivityState.Everything : DirectivityState.Dynamic,
            _ => DirectivityState.None
        };

        return MozartToneTouchHelper.CreateMozartListeningMode(id, speakerPreset, presetDto.Name, (float)presetDto.X, (float)presetDto.Y, (float)presetDto.Z, movementType, null, multichannel: multichannel);
    }
}
