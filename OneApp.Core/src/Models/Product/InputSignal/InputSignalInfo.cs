/*
 * Describes an incoming audio signal: container, codec, sampling rate, bit depth, channel
 * allocation and renderer, plus nested output and Dolby details that may be null.
 */
namespace OneApp.Core.Models.Product.InputSignal;
public class InputSignalInfo
{
    public InputContainer Container { get; set; }

    public InputAudioCodec AudioCodec { get; set; }

    public int NominalSamplingRate { get; set; }

    public int AudioBitDepth { get; set; }

    public string ChannelAllocation { get; set; }

    public string ObjectRenderer { get; set; }

    public InputOutput Output { get; set; }

    public InputDolbyIndicators DolbyIndicators { get; set; }
}
