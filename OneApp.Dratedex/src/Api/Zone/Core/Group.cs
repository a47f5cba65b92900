/*
 * Abstract group base: subclasses report a GroupType and can read or replace the protocol API
 * passed to the constructor.
 */
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Core
{
    public abstract class Group : BnrLinklessObject
    {
        public abstract GroupType GetGroupType();
        
        protected Group(BnrProtocolApi protocolApi)
        {
            ProtocolApi = protocolApi;
        }

        protected BnrProtocolApi ProtocolApi { get; set; }
    }
}
