/*
 * Converts tone-touch DSP data to and from ToneTouchConfiguration. Reads use the version-1 parser
 * only for payloads of exactly 24 bytes and the version-2 parser for any other length.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.ToneTouch;

public class ToneTouchProperty : ByteArrayProperty<ToneTouchConfiguration, ToneTouchConfiguration>
{
    /// <summary>
    /// Kept so that writes choose the DSP encoding from the V2 capability flag rather than from the
    /// length of the last read.
    /// </summary>
    private readonly PortableAudioCapabilities _productConfiguration;

    public ToneTouchProperty(Func<Task<ICharacteristic>> characteristic, PortableAudioCapabilities productConfiguration)
        : base(characteristic, productConfiguration)
    {
        _productConfiguration = productConfiguration;
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration) => true;

    protected override ToneTouchConfiguration InnerRead(byte[] data)
    {
        ToneTouchConfiguration? toneTouchDouble = null;
        // Any other length, including empty, goes to the V2 parser. A read can therefore produce
        // V2 data while writes still follow the capability flag.
        if (data.Length == 24)
        {
            toneTouchDouble = ToneTouchConfiguration.CreateV1Config(data);
        }
        else
        {
            toneTouchDouble = ToneTouchConfiguration.CreateV2Config(data);
        }

        return toneTouchDouble;
    }

    protected override byte[] InnerWrite(ToneTouchConfiguration result) => result.GetDspData(_productConfiguration.SupportsToneTouchV2);
}
