/*
 * Builds the ordered list of one-touch function choices offered for a product, where each choice
 * pairs a ConnectMode with a title and an information text. ConstructFunctions always puts remote
 * control, tone touch and last played first, adds voice only when the product type's portable
 * audio capabilities report voice control support, and always ends with the none choice. Each
 * private builder picks the information text worded for shake and double tap when the product
 * supports those gestures, and the plain wording otherwise.
 */
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Play.Interfaces;
using OneApp.Strings;
using OneApp.ViewModels.Product.StereoPairing;

namespace OneApp.Helpers.Product;

public class OneTouchChoicesFactory
{
    /// <summary>
    /// Its type capabilities decide both which choices appear and which information wording they
    /// carry; they are read again on every ConstructFunctions call.
    /// </summary>
    private readonly IPlayProduct _product;
    
    public OneTouchChoicesFactory(IPlayProduct product)
    {
        _product = product;
    }
    
    /// <summary>
    /// A product with voice control gets five entries (remote control, tone touch, last played,
    /// voice, none), and one without gets four. Because voice is appended after the fixed three,
    /// none stays last in both cases.
    /// </summary>
    public List<FunctionChoiceViewModel> ConstructFunctions()
    {
        List<FunctionChoiceViewModel> list =
        [
            CreateRemoteControlFunctionChoice(),
            CreateToneTouchFunctionChoice(),
            CreateLastPlayedFunctionChoice(),
        ];

        if (_product.ProductType.Capabilities.PortableAudioCapabilities.SupportsVoiceControl)
        {
            list.Add(CreateVoiceFunctionChoice());
        }

        list.Add(CreateNoneFunctionChoice());

        return list;
    }

    private FunctionChoiceViewModel CreateRemoteControlFunctionChoice()
    {
        // For example, a product reporting SupportsOneTouchShakeAndDoubleTap as true gets the
        // ShakeAndTap information text, and any other product gets the plain remote control text.
        // The other builders repeat this same choice with their own strings.
        var information =  _product.ProductType.Capabilities.PortableAudioCapabilities.SupportsOneTouchShakeAndDoubleTap 
            ? FeatureResources.OneTouchChoiceRemoteControlInformationShakeAndTap 
            : FeatureResources.OneTouchChoiceRemoteControlInformation;
        return new FunctionChoiceViewModel(ConnectMode.RemoteControl, FeatureResources.OneTouchChoiceRemoteControl, information); 
    }
        
    private FunctionChoiceViewModel CreateAlarmFunctionChoice()
    {
        var information =  _product.ProductType.Capabilities.PortableAudioCapabilities.SupportsOneTouchShakeAndDoubleTap 
            ? FeatureResources.OneTouchChoiceAlarmInformationShakeAndTap 
            : FeatureResources.OneTouchChoiceAlarmInformation;
        return new FunctionChoiceViewModel(ConnectMode.Alarm, FeatureResources.OneTouchChoiceAlarm, information);
    }
        
    private FunctionChoiceViewModel CreateToneTouchFunctionChoice()
    {
        var information =  _product.ProductType.Capabilities.PortableAudioCapabilities.SupportsOneTouchShakeAndDoubleTap 
            ? FeatureResources.OneTouchChoiceToneTouchInformationShakeAndTap 
            : FeatureResources.OneTouchChoiceToneTouchInformation;
        return new FunctionChoiceViewModel(ConnectMode.ToneTouch, FeatureResources.OneTouchChoiceToneTouch, information);
    }
        
    private FunctionChoiceViewModel CreateLastPlayedFunctionChoice()
    {
        var information = _product.ProductType.Capabilities.PortableAudioCapabilities.SupportsOneTouchShakeAndDoubleTap
            ? FeatureResources.OneTouchChoiceLastPlayedSongInformationShakeAndTap
            : FeatureResources.OneTouchChoiceLastPlayedSongInformation;
        return new FunctionChoiceViewModel(ConnectMode.LastPlayed, FeatureResources.OneTouchChoiceLastPlayedSong, information);
    }
        
    private FunctionChoiceViewModel CreateVoiceFunctionChoice()
    {
        var information =  _product.ProductType.Capabilities.PortableAudioCapabilities.SupportsOneTouchShakeAndDoubleTap 
            ? FeatureResources.OneTouchChoiceVoiceInformationShakeAndTap 
            : FeatureResources.OneTouchChoiceVoiceInformation;
        return new FunctionChoiceViewModel(ConnectMode.Voice, FeatureResources.OneTouchChoiceVoice, information);
    }
        
    /// <summary>
    /// Unlike the other choices, none does not depend on the gesture capability and carries an
    /// empty information text.
    /// </summary>
    private FunctionChoiceViewModel CreateNoneFunctionChoice() => new(ConnectMode.None, FeatureResources.OneTouchChoiceNone, string.Empty);
}
