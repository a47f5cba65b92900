using System;
using System.Collections.Generic;

namespace OneApp.Cloud.DTO.Notifications;

/// <summary>
/// One item of the user's personalised feed (api/v1/personalizedfeed).
/// </summary>
public class PersonalizedFeedDto
{
    public string FeedItemId { get; set; }

    public DateTime? EventTime { get; set; }

    public DateTime? EndTime { get; set; }

    public string Category { get; set; }

    public string Header { get; set; }

    public string TagCaption { get; set; }

    public string Message { get; set; }

    public string Disclaimer { get; set; }

    public string ImageUrl { get; set; }

    public bool IsRead { get; set; }

    public string RelatedToSn { get; set; }

    public string ButtonText { get; set; }

    public string ButtonAction { get; set; }

    public Dictionary<string, string> AdditionalParameters { get; set; }
}
