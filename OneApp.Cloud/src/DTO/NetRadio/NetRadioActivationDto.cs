namespace OneApp.Cloud.DTO.NetRadio;

/// <summary>
/// The reply to api/v1/netradio/activate; the app reads only whether the call succeeded.
/// </summary>
public class NetRadioActivationDto
{
}
