using System.Net.Http;
using System.Threading.Tasks;

namespace OneApp.Core.Models.Http;

/// <summary>
/// A request with a body: HttpContent is sent as given, any other body goes through the converter.
/// </summary>
public class RequestWithContent<TContent> : Request
{
    public RequestWithContent(string url, TContent content) : base(url)
    {
        Content = content;
    }

    public TContent Content { get; }

    protected override Task<HttpContent> CreateContentAsync()
    {
        if (Content is HttpContent httpContent)
        {
            return Task.FromResult(httpContent);
        }

        return Content == null ? Task.FromResult<HttpContent>(null) : Converter.CreateContentAsync<object>(Content);
    }
}
