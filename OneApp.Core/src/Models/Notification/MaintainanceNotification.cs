/*
 * JSON model of a maintenance notice, with camelCase property names set by attributes. The
 * parameterless constructor starts the strings empty and Updated at the DateTime default, so
 * fields absent from the JSON keep those values rather than null.
 */
namespace OneApp.Core.Models.Notification
{
	using System;
	using System.Text.Json.Serialization;

	public class MaintainanceNotification
	{
		public MaintainanceNotification()
		{
			Title = string.Empty;
			Description = string.Empty;
			ReadMoreUrl = string.Empty;
			Updated = default;
		}
		public MaintainanceNotification(string title, string description, string readMoreUrl, DateTime updated)
		{
			Title = title;
			Description = description;
			ReadMoreUrl = readMoreUrl;
			Updated = updated;
		}

		[JsonPropertyName("title")]
		public string Title { get; set; }
		[JsonPropertyName("description")]
		public string Description { get; set; }
		[JsonPropertyName("readMoreUrl")]
		public string ReadMoreUrl { get; set; }
		[JsonPropertyName("updated")]
		public DateTime Updated { get; set; }
	}
}
