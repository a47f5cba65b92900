namespace OneApp.Dratedex.Api.Device.Profiles.Credential.Platforms;

public class Deezer : Platform
{
}
