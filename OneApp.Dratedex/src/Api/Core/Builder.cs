/*
 * Collects the HTTP method, URI, body and unwrap depth for a BnrRequest through chained calls that
 * each change and return the same instance. Build copies the current state into a new BnrRequest.
 * The defaults are GET, the protocol API's HTTP base URI and an unwrap depth of 1.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Core.Extensions;
using System;
using System.Net.Http;

namespace OneApp.Dratedex.Api.Core
{
    public class Builder<T> where T : IBnrObject
    {
        /// <summary>
        /// A null protocolApi gives a null Uri, which Resolve then leaves null.
        /// </summary>
        public Builder(BnrProtocolApi protocolApi)
            : this(protocolApi, protocolApi?.GetHttpBaseUri())
        {
        }

        public Builder(BnrProtocolApi protocolApi, Uri baseUri)
        {
            Context = protocolApi;
            Uri = baseUri;
            Method = HttpMethod.Get;
            // Responses are unwrapped one level unless UnwrapResponse changes it.
            UnwrapCount = 1; // Enable by default
        }

        public BnrProtocolApi Context { get; private set; }
        public Uri Uri { get; private set; }
        public HttpMethod Method { get; private set; }
        public object RequestBody { get; private set; }
        public int UnwrapCount { get; private set; }

        public Builder<T> Resolve(string relativeLink)
        {
            // Leading-slash links replace the whole base path under Uri resolution rules.
            if (Uri != null) Uri = new Uri(Uri, relativeLink);
            return this;
        }

        /// <summary>
        /// A null value, or one whose ToString is null, adds nothing.
        /// </summary>
        public Builder<T> AddQueryParameter(string name, object value, bool uriEscape = true)
        {
            name.ThrowIfParameterIsNullOrWhiteSpace(nameof(name));
            var stringValue = value?.ToString();
            if (stringValue != null)
            {
                // Appends to the existing query, so repeated names are added again, not replaced.
                var separator = string.IsNullOrEmpty(Uri.Query) ? '?' : '&';
                // The name goes through EscapeUriString, which leaves characters such as '&' and
                // '=' as they are, while EscapeDataString on the value encodes them, so "a b&c"
                // becomes "a%20b%26c".
                var key = uriEscape ? Uri.EscapeUriString(name) : name;
                var val = uriEscape ? Uri.EscapeDataString(stringValue) : stringValue;
                Uri = new Uri(Uri + $"{separator}{key}={val}");
            }

            return this;
        }

        public Builder<T> UseGet()
        {
            return UseHttpMethod(HttpMethod.Get);
        }

        public Builder<T> UsePost(object requestBody)
        {
            return UseHttpMethod(HttpMethod.Post, requestBody);
        }

        /// <summary>
        /// The body passed on is a new Wrapper of requestBody and wrapKey, so it is never null and
        /// always passes the POST check.
        /// </summary>
        public Builder<T> UsePostWrapped<TWrapped>(TWrapped requestBody, string wrapKey) where TWrapped : IBnrObject
        {
            return UseHttpMethod(HttpMethod.Post, new Wrapper<TWrapped>(requestBody, wrapKey));
        }

        public Builder<T> UsePut(object requestBody)
        {
            return UseHttpMethod(HttpMethod.Put, requestBody);
        }

        public Builder<T> UsePutWrapped<TWrapped>(TWrapped requestBody, string wrapKey) where TWrapped : IBnrObject
        {
            return UseHttpMethod(HttpMethod.Put, new Wrapper<TWrapped>(requestBody, wrapKey));
        }

        /// <summary>
        /// BnrRequest replaces the content of every DELETE with an empty JSON body when it builds
        /// each request.
        /// </summary>
        public Builder<T> UseDelete(object requestBody = null)
        {
            return UseHttpMethod(HttpMethod.Delete, requestBody);
        }

        /// <summary>
        /// With unwrapAroundDelegate false, unwrapCount is ignored and the depth becomes 0;
        /// UnwrapResponse(true, 2) follows two nested levels.
        /// </summary>
        public Builder<T> UnwrapResponse(bool unwrapAroundDelegate = true, int unwrapCount = 1)
        {
            UnwrapCount = unwrapAroundDelegate ? unwrapCount : 0;
            return this;
        }

        /// <summary>
        /// The builder stays usable, so later calls change only requests built after them.
        /// </summary>
        public BnrRequest<T> Build()
        {
            return new BnrRequest<T>(Context, UnwrapCount, Method, Uri, RequestBody);
        }

        /// <summary>
        /// Any earlier body is replaced, so UseGet after UsePost clears the body.
        /// </summary>
        internal Builder<T> UseHttpMethod(HttpMethod method, object requestBody = null)
        {
            // POST and PUT must carry a body; GET and DELETE may omit it.
            if (method == HttpMethod.Post || method == HttpMethod.Put)
            {
                if (requestBody == null)
                    throw new InvalidOperationException("Method " + method + " request expects a request body");
            }

            Method = method;
            RequestBody = requestBody;
            return this;
        }

        internal string GetDebuggingUriString()
        {
            return $"{Method} {Uri}";
        }
    }
}
