/*
 * Reports creating, modifying, deleting, duplicating or changing a listening position, with the
 * speaker counts and the distance from center at that position. Every factory passes its own event
 * type to the single constructor, and GetProperties uses that type to choose which keys to send. A
 * changed position prefixes its keys with NewPosition, a duplicate sends no properties, and every
 * other event sends the plain keys. DuplicateListeningPosition passes zeros because none of its
 * values are read.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class ListeningPositionAnalyticsMessage : AnalyticsMessage
{
    /// <summary>
    /// These values are read only by GetProperties, and which of them appear depends on EventType.
    /// </summary>
    private int _includedSpeakers;
    private int _allSpeakers;
    private int _numberOfWisaSpeakers;
    private int _numberOfPLSpeakers;
    private int _distanceFromCenter;

    public ListeningPositionAnalyticsMessage(
        AnalyticTypes eventType,
        int includedSpeakers,
        int allSpeakers,
        int numberOfWisaSpeakers,
        int numberOfPLSpeakers,
        int distance)
        : base(eventType)
    {
        _includedSpeakers = includedSpeakers;
        _allSpeakers = allSpeakers;
        _numberOfWisaSpeakers = numberOfWisaSpeakers;
        _numberOfPLSpeakers = numberOfPLSpeakers;
        _distanceFromCenter = distance;
        Unfinished.Analytics.TODO("ChangedListeningPosition and DeleteListeningPosition is not used");
    }

    /// <summary>
    /// Rebuilt on every read from EventType and the stored counts.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties
    {
        get
        {
            var dict = new Dictionary<string, JsonNode>();

            // A changed position reports its values under NewPosition-prefixed keys but keeps
            // Included/All unprefixed.
            if (EventType == AnalyticTypes.ChangedListeningPosition)
            {
                // Both counts share one string value, so 3 of 5 speakers included becomes "3/5"
                // rather than two numbers.
                dict.Add("Included/All", $"{_includedSpeakers}/{_allSpeakers}");
                dict.Add("NewPositionNumberOfWisaSpeakers", _numberOfWisaSpeakers);
                dict.Add("NewPositionNumberOfPLSpeakers", _numberOfPLSpeakers);
                dict.Add("NewPositionDistanceFromCenter", _distanceFromCenter);
            }
            else if (EventType != AnalyticTypes.DuplicateListeningPosition)
            {
                // Reached for CreateListeningPosition, ModifyListeningPosition and
                // DeleteListeningPosition, and for any other event type given to the constructor.
                // A duplicate skips both branches and returns an empty dictionary.
                dict.Add("Included/All", $"{_includedSpeakers}/{_allSpeakers}");
                dict.Add("NumberOfWisaSpeakers", _numberOfWisaSpeakers);
                dict.Add("NumberOfPLSpeakers", _numberOfPLSpeakers);
                dict.Add("DistanceFromCenter", _distanceFromCenter);
            }

            return dict;
        }
    }

    public static ListeningPositionAnalyticsMessage CreateListeningPosition(
        int includedSpeakers,
        int allSpeakers,
        int numberOfWisaSpeakers,
        int numberOfPLSpeakers,
        int distance)
    {
        return new ListeningPositionAnalyticsMessage(
            AnalyticTypes.CreateListeningPosition,
            includedSpeakers,
            allSpeakers,
            numberOfWisaSpeakers,
            numberOfPLSpeakers,
            distance);
    }

    public static ListeningPositionAnalyticsMessage DeleteListeningPosition(
        int includedSpeakers,
        int allSpeakers,
        int numberOfWisaSpeakers,
        int numberOfPLSpeakers,
        int distance)
    {
        return new ListeningPositionAnalyticsMessage(
            AnalyticTypes.DeleteListeningPosition,
            includedSpeakers,
            allSpeakers,
            numberOfWisaSpeakers,
            numberOfPLSpeakers,
            distance);
    }

    public static ListeningPositionAnalyticsMessage ModifyListeningPosition(
        int includedSpeakers,
        int allSpeakers,
        int numberOfWisaSpeakers,
        int numberOfPLSpeakers,
        int distance)
    {
        return new ListeningPositionAnalyticsMessage(
            AnalyticTypes.ModifyListeningPosition,
            includedSpeakers,
            allSpeakers,
            numberOfWisaSpeakers,
            numberOfPLSpeakers,
            distance);
    }

    /// <summary>
    /// Takes no arguments, since GetProperties sends nothing for this event type.
    /// </summary>
    public static ListeningPositionAnalyticsMessage DuplicateListeningPosition()
    {
        return new ListeningPositionAnalyticsMessage(
            AnalyticTypes.DuplicateListeningPosition,
            0,
            0,
            0,
            0,
            0);
    }

    /// <summary>
    /// Takes the same arguments as the other factories, but the values are reported as the new
    /// position's.
    /// </summary>
    public static ListeningPositionAnalyticsMessage ChangedListeningPosition(
        int includedSpeakers,
        int allSpeakers,
        int numberOfWisaSpeakers,
        int numberOfPLSpeakers,
        int distance)
    {
        return new ListeningPositionAnalyticsMessage(
            AnalyticTypes.ChangedListeningPosition,
            includedSpeakers,
            allSpeakers,
            numberOfWisaSpeakers,
            numberOfPLSpeakers,
            distance);
    }
}
