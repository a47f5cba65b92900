namespace OneApp.Core.Models.Product.ANC;

/// <summary>
/// The noise cancelling / transparency level of a product, whether the split between the two is
/// enabled, and whether the product is in a voice call.
/// </summary>
public class AncTransparencyValue
{
    public AncTransparencyValue(int value, bool isSplitEnabled, bool isVoiceCall = false)
    {
        Value = value;
        IsSplitEnabled = isSplitEnabled;
        IsVoiceCall = isVoiceCall;
    }

    public int Value { get; }

    public bool IsSplitEnabled { get; }

    public bool IsVoiceCall { get; }
}
