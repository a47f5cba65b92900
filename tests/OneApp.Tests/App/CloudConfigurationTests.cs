using OneApp.Configuration;
using Xunit;

namespace OneApp.Tests.App;

public class CloudConfigurationTests
{
    [Fact]
    public void TheCloudBaseUrlComesFromTheSettingElseFromTheBuildsOwnEndpoint()
    {
        try
        {
            Environment.SetEnvironmentVariable(CloudConfigurationBase.BaseUrlSetting, null);
            Assert.Equal("https://cloud.audiovendor.example", new CloudConfigurationLive().BaseUrl);
            Assert.Equal("https://int-cloud.audiovendor.example", new CloudConfigurationDev().BaseUrl);

            Environment.SetEnvironmentVariable(CloudConfigurationBase.BaseUrlSetting, "http://127.0.0.1:5090/");
            Assert.Equal("http://127.0.0.1:5090", new CloudConfigurationLiveInChina().BaseUrl);
        }
        finally
        {
            Environment.SetEnvironmentVariable(CloudConfigurationBase.BaseUrlSetting, null);
        }
    }
}
