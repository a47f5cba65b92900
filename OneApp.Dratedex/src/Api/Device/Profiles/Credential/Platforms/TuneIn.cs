namespace OneApp.Dratedex.Api.Device.Profiles.Credential.Platforms;

public class TuneIn : Platform
{
}
