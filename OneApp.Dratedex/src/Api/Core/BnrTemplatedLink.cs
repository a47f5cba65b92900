/*
 * A link from a JSON "href", possibly holding {placeholders}, that becomes usable once bound to a
 * product and made absolute; GetPathBinder then fills the placeholders and hands out request
 * builders.
 */
using System;
using System.Text.Json.Serialization;
using OneApp.Dratedex.ExtendedDescriptor.Service;

namespace OneApp.Dratedex.Api.Core {
    public class BnrTemplatedLink<T> : IBnrTemplatedLink where T : IBnrObject {
        [JsonConstructor]
        public BnrTemplatedLink() { }

        public BnrTemplatedLink(string path) {
            Path = path;
        }

        public BnrTemplatedLink(string path, BnrCapabilities capabilities) {
            Path = path;
            Capabilities = capabilities;
        }

        public BnrProtocolApi ProtocolApi { get; set; }

        [JsonPropertyName("href")]
        public string Path { get; set; }

        [JsonPropertyName("_capabilities")]
        public BnrCapabilities Capabilities { get; set; }

        /// <summary>
        /// Binds the link to the product with the root as parent path.
        /// </summary>
        public BnrTemplatedLink<T> BindParentContext(BnrProtocolApi protocolApi) => BindParentContext(protocolApi, "/");

        public BnrTemplatedLink<T> BindParentContext(BnrProtocolApi protocolApi, string parentPath) {
            // A null parent leaves the link unchanged and not bound to any product.
            if (parentPath == null) return this;
            ProtocolApi = protocolApi;
            // Example: parent "/svc" and href "items/{id}" give "/svc/items/{id}"; an absolute
            // href is kept as is, so binding twice does not prefix again.
            if (IsRelativePath()) {
                if (!parentPath.EndsWith("/")) parentPath += "/";
                Path = parentPath + Path;
            }

            return this;
        }

        public PathBinder<T> GetPathBinder() {
            return new PathBinder<T>(Path, this);
        }

        internal bool IsRelativePath() {
            // Requires a non-empty Path; any path not starting with a slash counts as relative.
            return !(Path[0] == '/');
        }
    }
}
