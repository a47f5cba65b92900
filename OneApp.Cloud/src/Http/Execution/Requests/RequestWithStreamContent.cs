using System.Net.Http;
using OneApp.Core.Models.Http;

namespace OneApp.Cloud.Http.Execution.Requests;

/// <summary>
/// A request whose body is ready-made HTTP content (a stream or bytes), sent as it is.
/// </summary>
public class RequestWithStreamContent(string url, HttpContent content) : RequestWithContent<HttpContent>(url, content)
{
}
