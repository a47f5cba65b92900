/*
 * Mood identifier compared by value on Id alone. The parameterless constructor sets Id to 0 for
 * deserialization.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.MoodWheel;

public class GraceNote(int id)
{
    public GraceNote() : this(0)
    {
    }

    [JsonPropertyName("id")]
    public int Id { get; set; } = id;

    public override bool Equals(object? o)
    {
        if (this == o)
        {
            return true;
        }
        if (o == null || GetType() != o.GetType())
        {
            return false;
        }

        var graceNote = (GraceNote) o;
        return Id == graceNote.Id;
    }

    /// <summary>
    /// For Id 3 the hash is 269 + 3 * 17 = 320, and equal ids always hash alike.
    /// </summary>
    public override int GetHashCode() => 269 + Id.GetHashCode() * 17;
}
