using System.Text.Json.Serialization;
using System.Windows.Input;
using OneApp.Core.Models.Ecom;

namespace OneApp.Core.Models;

/// <summary>
/// An item of the user's personalized feed from the cloud: a message with up to two buttons. The
/// kind of item and of its buttons' actions is read from its category and its additional
/// parameters.
/// </summary>
public class PersonalizedFeed
{
    public const string SecondaryButtonTextKey = "secondaryButtonText";
    public const string SecondaryButtonActionKey = "secondaryButtonAction";
    public const string SecondaryCategoryKey = "secondaryCategory";

    public string? FeedItemId { get; set; }

    public DateTime? EventTime { get; set; }

    public DateTime? EndTime { get; set; }

    public string? Category { get; set; }

    public string? Header { get; set; }

    public string? TagCaption { get; set; }

    public string? Message { get; set; }

    public string? Disclaimer { get; set; }

    public string? ImageUrl { get; set; }

    public bool IsRead { get; set; }

    public string? RelatedToSn { get; set; }

    public string? ButtonText { get; set; }

    public string? ButtonAction { get; set; }

    public Dictionary<string, string>? AdditionalParameters { get; set; }

    /// <summary>
    /// The kind of the item, from its category; None when the category names no kind.
    /// </summary>
    [JsonIgnore]
    public FeedType Type => ParseType(Category);

    /// <summary>
    /// The kind of the secondary button's action, from the additional parameters.
    /// </summary>
    [JsonIgnore]
    public FeedType SecondaryType => ParseType(GetParameter(SecondaryCategoryKey));

    [JsonIgnore]
    public string SecondaryButtonText => GetParameter(SecondaryButtonTextKey) ?? string.Empty;

    [JsonIgnore]
    public string SecondaryButtonAction => GetParameter(SecondaryButtonActionKey) ?? string.Empty;

    [JsonIgnore]
    public bool HasSecondaryAction => !string.IsNullOrEmpty(SecondaryButtonText) && !string.IsNullOrEmpty(SecondaryButtonAction);

    /// <summary>
    /// An item with an id whose end time, if it has one, has not passed.
    /// </summary>
    [JsonIgnore]
    public bool IsValidFeed => !string.IsNullOrEmpty(FeedItemId) && (EndTime is null || EndTime >= DateTime.UtcNow);

    /// <summary>
    /// Set by the list that shows the item; runs with the item as its parameter.
    /// </summary>
    [JsonIgnore]
    public ICommand? TapCommand { get; set; }

    private string? GetParameter(string key) => AdditionalParameters is not null && AdditionalParameters.TryGetValue(key, out var value) ? value : null;

    /// <summary>
    /// An exact name first, since some kinds differ from a feed card type only in case.
    /// </summary>
    private static FeedType ParseType(string? value) => System.Enum.TryParse(value, false, out FeedType type) || System.Enum.TryParse(value, true, out type) ? type : FeedType.None;
}
