/*
 * Named mood tied to a GraceNote id, compared by value. Two moods are equal when their names match
 * and their grace notes have the same Id; the static Equals calls treat two nulls as equal. The
 * parameterless constructor leaves both fields null.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.MoodWheel;

public class Mood
{
    public Mood(int id, string name)
    {
        Name = name;
        GraceNote = new GraceNote(id);
    }

    public Mood()
    {
    }

    [JsonPropertyName("name")]
    public string? Name { get; set; }

    [JsonPropertyName("graceNote")]
    public GraceNote? GraceNote { get; set; }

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

        var mood = (Mood) o;
        return Equals(Name, mood.Name) && Equals(GraceNote, mood.GraceNote);
    }

    public override int GetHashCode() => HashCode.Combine(Name, GraceNote);
}
