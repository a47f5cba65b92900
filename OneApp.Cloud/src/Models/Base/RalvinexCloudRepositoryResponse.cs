namespace OneApp.Cloud.Models.Base;

/// <summary>
/// What the repository's Execute*RequestAsync calls return: the deserialised body and the outcome
/// of the call. On failure Data keeps its default value and ErrorMessage holds the caller's text.
/// </summary>
public class RalvinexCloudRepositoryResponse<T>
{
    public T Data { get; set; }

    public bool IsSuccess { get; set; }

    public bool IsNotFound { get; set; }

    public bool IsForbidden { get; set; }

    /// <summary>
    /// The error code the cloud sent in the body of a failed call, if any.
    /// </summary>
    public string ErrorCode { get; set; }

    public string ErrorMessage { get; set; }
}
