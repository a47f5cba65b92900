/*
 * Constraint on every link class's type argument; receives the protocol API and a path.
 */
namespace OneApp.Dratedex.Api.Core;

public interface IBnrObject {
    void BindBnrContext(BnrProtocolApi protocolApi, string path);
}
