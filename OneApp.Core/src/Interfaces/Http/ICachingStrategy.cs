/*
 * A caching hook for HTTP: one method adjusts an outgoing request, and the other turns a response
 * into a typed result through a converter.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Http;

public interface ICachingStrategy
{
    Task<TResponse> HandleReponseContentAsync<TResponse>(HttpResponseMessage response, IHttpConverter converter) where TResponse : class;
    HttpRequestMessage DecorateRequestMessage(HttpRequestMessage requestMessage);
}
