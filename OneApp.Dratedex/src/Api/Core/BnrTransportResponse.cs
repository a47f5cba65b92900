/*
 * Holds a call's transport outcome: the success flag, the request path or URI text, and the
 * Device-Jid header value if one was received.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Core {
    public class BnrTransportResponse {
        public BnrTransportResponse(bool isSuccessful, string parentPath, string deviceJid) {
            IsSuccessful = isSuccessful;
            ParentPath = parentPath;
            DeviceJid = deviceJid;
        }

        public bool IsSuccessful { get; }

        public string ParentPath { get; }

        public string DeviceJid { get; }
    }
}
