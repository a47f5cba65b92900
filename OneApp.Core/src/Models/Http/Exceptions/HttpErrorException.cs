namespace OneApp.Core.Models.Http.Exceptions;

/// <summary>
/// A request to a product answered with an HTTP error; Error describes it.
/// </summary>
public class HttpErrorException : Exception
{
    public HttpErrorException(string error) : base(error)
    {
        Error = error;
    }

    public string Error { get; }
}
