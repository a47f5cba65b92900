namespace OneApp.Mozart.Api.Source;

/// <summary>
/// Content trigger wrappers; content is addressed by uri or content id.
/// </summary>
internal class MozartContentTriggerApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartContentTriggerApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    /// <summary>
    /// Get collection of client API content trigger descriptors
    /// </summary>
    public async Task<MozartResponse<IDictionary<string, MozartContentTriggerObject>>> GetContentTriggersAsync()
    {
        // An empty filter is passed so all triggers are returned.
        return await _executor.Execute(api =>
            api.GetContentTriggersAsync(string.Empty));
    }

    /// <summary>
    /// Get collection of client API traversable content descriptors
    /// </summary>
    public async Task<MozartResponse<IDictionary<string, MozartContentItem>>> GetContentAsync(string startWith = "")
    {
        // The default empty startWith lists content from the top; a prefix narrows the listing.
        return await _executor.Execute(api => api.GetContentAsync(startWith));
    }

    /// <summary>
    /// Get active client API traversable content descriptor
    /// </summary>
    public async Task<MozartResponse<MozartContentItemWithId>> GetActiveContentAsync()
    {
        return await _executor.Execute(api => api.GetActiveContentAsync());
    }

    /// <summary>
    /// Modify user properties for a specific client API content trigger descriptor
    /// </summary>
    public async Task<MozartEmptyResponse> UpdateContentTriggerNameAsync(string uri, string label)
    {
        // Only the label is set, so other user properties are sent as their default values.
        var body = new MozartContentTriggerObject
        {
            Label = label
        };

        return await _executor.Execute(api => api.PutModifyContentTriggerAsync(body, uri));
    }

    /// <summary>
    /// Modify user properties for a specific client API content trigger descriptor
    /// </summary>
    public async Task<MozartEmptyResponse> UpdateContentTriggerAsync(string uri, MozartContentTriggerObject body)
    {
        return await _executor.Execute(api => api.PutModifyContentTriggerAsync(body, uri));
    }

    /// <summary>
    /// Remove user properties and garbage collecting a client API content trigger
    /// </summary>
    public async Task<MozartEmptyResponse> ResetContentTriggerAsync(string uri)
    {
        // Resets the trigger by uri rather than editing it.
        return await _executor.Execute(api => api.PostResetContentTriggerAsync(uri));
    }

    /// <summary>
    /// Trigger a content
    /// </summary>
    public async Task<MozartEmptyResponse> TriggerContentAsync(string contentId)
    {
        return await _executor.Execute(api => api.PostContentTriggerAsync(contentId));
    }
}
