/*
 * Links on a net radio profile: one to its favorite lists and one to the profile itself, both kept
 * private and filled from JSON. BindBnrContext binds both links. GetRequestBuilder then returns
 * the builder of whichever link matches the requested type.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Content.Pagination;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Profiles
{
    public class NetRadioProfileLinks : IBnrObject
    {
        /// <summary>
        /// The JSON key is a relation path rather than a plain name; [JsonInclude] lets the
        /// serializer fill this private field.
        /// </summary>
        [JsonPropertyName("/relation/favoritelist")]
        [JsonInclude]
        private BnrLink<ContentFavoriteList> _favoriteListLink;

        [JsonPropertyName("self")]
        [JsonInclude]
        private BnrLink<NetRadioProfile> _selfLink;

        /// <summary>
        /// The only constructor, so the serializer must match the favorite-list link parameter to
        /// its JSON member; the self link is filled afterwards through its [JsonInclude] attribute.
        /// </summary>
        public NetRadioProfileLinks(BnrLink<ContentFavoriteList> favoriteListLink)
        {
            _favoriteListLink = favoriteListLink;
        }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            _favoriteListLink?.BindParentContext(protocolApi, path);
            _selfLink?.BindParentContext(protocolApi, path);
        }

        /// <summary>
        /// Chooses the link by the type argument alone: ContentFavoriteList picks the favorite-list
        /// link and NetRadioProfile picks the self link.
        /// </summary>
        public Builder<T>? GetRequestBuilder<T>() where T : IBnrObject
        {
            if (typeof(T) == typeof(ContentFavoriteList))
            {
                // The as-cast yields null if the builder is not a Builder<T>; a missing link also
                // yields null.
                return _favoriteListLink?.GetRequestBuilder() as Builder<T>;
            }

            if (typeof(T) == typeof(NetRadioProfile))
            {
                return _selfLink?.GetRequestBuilder() as Builder<T>;
            }

            // Any other type argument throws instead of returning null, so callers are limited to
            // the two types above.
            throw new ArgumentOutOfRangeException(nameof(T), typeof(T), "Type not supported");
        }
    }
}
