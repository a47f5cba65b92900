namespace OneApp.Dratedex.Api.Core;

/// <summary>
/// A device profile (one of <see cref="ProfileName"/>): read whole from its path, it binds the
/// links of its sections to that path.
/// </summary>
public abstract class BaseProfile : IBnrObject
{
    public abstract void BindBnrContext(BnrProtocolApi protocolApi, string path);
}
