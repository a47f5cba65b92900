namespace OneApp.Dratedex.Api.Device.Profiles.Credential.Platforms;

public class RalvinexCloud : Platform
{
}
