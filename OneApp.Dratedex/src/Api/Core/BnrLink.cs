using System;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Core {
    /// <summary>
    /// A link to a resource of the product ("href"), bound to a product and a parent path before a
    /// request is built from it.
    /// </summary>
    public class BnrLink<T> : IBnrLink where T : IBnrObject {
        [JsonConstructor]
        public BnrLink() { }

        public BnrLink(string path) {
            Path = path;
        }

        [JsonIgnore]
        public BnrProtocolApi ProtocolApi { get; set; }

        [JsonPropertyName("href")]
        public string Path { get; set; }

        /// <summary>
        /// Binds the link to the product with the root as parent path.
        /// </summary>
        public BnrLink<T> BindParentContext(BnrProtocolApi protocolApi) => BindParentContext(protocolApi, "/");

        /// <summary>
        /// A null parent path leaves the link unchanged and the ProtocolApi unbound. A relative path
        /// is joined to the parent with one slash; an absolute path keeps its value.
        /// </summary>
        public BnrLink<T> BindParentContext(BnrProtocolApi protocolApi, string parentPath) {
            if (parentPath == null) return this;
            ProtocolApi = protocolApi;
            if (IsRelativePath()) {
                if (!parentPath.EndsWith("/")) parentPath += "/";
                Path = parentPath + Path;
            }

            return this;
        }

        public Builder<T> GetRequestBuilder() {
            if (ProtocolApi == null)
                throw new InvalidOperationException("Trying to access link without bound product");
            if (IsRelativePath())
                throw new InvalidOperationException("Trying to access link without bound parent path");
            return new Builder<T>(ProtocolApi).Resolve(Path);
        }

        internal bool IsRelativePath() {
            return !(Path[0] == '/');
        }

        public override string ToString() {
            return Path;
        }
    }
}
