/*
 * An IBnrObject with no links, so binding a protocol context does nothing.
 */
using OneApp.Dratedex.Api.Core;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Common;

public class BnrLinklessObject : IBnrObject
{
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
    }
}
