using OneApp.Application.Factories;
using OneApp.Controllers.AudioSource;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.SpatialAudio;
using OneApp.Syrotec.Interfaces;
using OneApp.Tests.Helpers;
using Xunit;

namespace OneApp.Tests.Syrotec;

public class AudioSourceSanitizerTests
{
    /// <summary>
    /// A sample rate change on the headphones while they play over Bluetooth leaves Bluetooth as the primary source.
    /// </summary>
    [Fact]
    public async Task ASampleRateChangeKeepsABluetoothSourceOnTheDe16()
    {
        var product = SpeakerFavoriteAssignerTests.Fake.Of<ISyrotecProduct>((m, _) => m.Name == "get_ProductType" ? ProductTypeFactory.AllProducts.DE16 : null);

        var source = await new AppAudioSourceSanitizer().SanitizePrimaryAudioSourceIfNeededAsync(product,
            new AppAudioSources { AudioSource = AppAudioSource.Bluetooth }, SpatialAudioValues.SampleRate.DXDRate);

        Assert.Equal(AppAudioSource.Bluetooth, source);
    }
}
