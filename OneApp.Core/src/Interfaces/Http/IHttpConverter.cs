/*
 * Turns request bodies into HttpContent and deserializes response content, for the format named by
 * MediaType.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Http;

public interface IHttpConverter
{
    string MediaType { get; }

    Task<HttpContent> CreateContentAsync<T>(T bodyParameter) where T : class;

    Task<T> DeserializeResponseAsync<T>(HttpContent content) where T : class;
}
