/*
 * Backs an internal debug page for testing the MFi Bluetooth accessory prompt. The constructor
 * fills one label with fixed step-by-step pairing instructions and another with a placeholder. It
 * also wires the footer hero button to ShowAccessoryPrompt. Pressing the button awaits the
 * external accessory service's pairing prompt, then writes its result into the second label. A
 * failure is logged and leaves the label text unchanged.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using System.Text;

namespace OneApp.PageModels.Products.Internal;

public class DeveloperMfiCertificationPageViewModel : ContentArchetypeViewModel
{
    /// <summary>
    /// One static logger is shared by every instance of the page, named after the class.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeveloperMfiCertificationPageViewModel));
    
    private readonly IExternalAccessoryService _externalAccessoryService;

    public DeveloperMfiCertificationPageViewModel(
        IExternalAccessoryService externalAccessoryService)
    {
        _externalAccessoryService = externalAccessoryService;
        PageTitle = "MFi Certification page";
        // The description is built once, at construction, and never changes.
        MfiCertificationDescriptionLabelViewModel = new LabelViewModel(true) { Text = GetDescriptionText() };
        // The placeholder stays until a prompt completes without throwing.
        BluetoothPairingResultLabelViewModel = new LabelViewModel(true) { Text = DebugStrings.NoNeedForTranslation("Pairing result will show here...") };
        // The button calls ShowAccessoryPrompt each time it is pressed, so the prompt can be shown
        // again and the label overwritten.
        FooterViewModel.UseHeroButton(DebugStrings.NoNeedForTranslation("Show MFi prompt"),
            new RelayCommand(ShowAccessoryPrompt));
        FooterViewModel.IsStatic = true;
    }

    public LabelViewModel MfiCertificationDescriptionLabelViewModel { get; }
    public LabelViewModel BluetoothPairingResultLabelViewModel { get; }

    private string GetDescriptionText()
    {
        // Each AppendLine adds a line break, and the empty calls add blank lines between the
        // numbered steps.
        return new StringBuilder()
            .AppendLine("1. Remove existing Bluetooth classic connections")
            .AppendLine("- go to phone settings and 'forget' your Bluetooth product")
            .AppendLine()
            .AppendLine("2. Remove earbuds from your account")
            .AppendLine("- restart the app after this")
            .AppendLine()
            .AppendLine("3. Set earbuds into Bluetooth pairing mode")
            .AppendLine("- earbuds must be in the case")
            .AppendLine("- close and open the lid")
            .AppendLine("- press and hold the case button for 3-5 seconds")
            .AppendLine("- the case must pulsate/flash white when ready to pair")
            .AppendLine()
            .AppendLine("4. Press the button on this page to show accessory prompt")
            .AppendLine()
            .AppendLine("5. Locate your product and Bluetooth connect to it")
            .AppendLine("- it might take some time for the product to show up")
            .ToString();
    }

    /// <summary>
    /// The method is async void to match the Action that RelayCommand takes. Exceptions from an
    /// async void method cannot be caught by the caller, so they are handled here.
    /// </summary>
    private async void ShowAccessoryPrompt()
    {
        try
        {
            var result = await _externalAccessoryService.ShowBluetoothPairingAsync();
            // The result is shown through its string form, for example as "Result=" followed by
            // that text.
            BluetoothPairingResultLabelViewModel.Text = DebugStrings.NoNeedForTranslation($"Result={result}");
        }
        catch (Exception e)
        {
            // The label keeps its previous text when the prompt throws.
            _logger.Error(e, "Error showing accessory prompt");
        }
    }
}
