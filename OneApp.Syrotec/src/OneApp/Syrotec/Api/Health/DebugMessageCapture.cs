/*
 * Stores raw debug lines under a reader-writer lock and later turns them into upload strings. Each
 * line is parsed against a structured pattern, then a looser one, and its component and event code
 * are named through BaldwinEventMapper. Capture, Clear and the snapshot read each wait at most 500
 * ms for the lock. On timeout the message is not stored, the list is not cleared, or nothing is
 * yielded.
 */
using OneApp.Syrotec.Models;
using OneApp.Utilities.Extensions;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;

namespace OneApp.Syrotec.Api.Health;

public class DebugMessageCapture
{
    private readonly ReaderWriterLockSlim _lockSlim = new();
    private List<string> Messages { get; } = new List<string>();

    public DebugMessageCapture()
    {
    }


    public void Clear()
    {
        if (_lockSlim.TryEnterWriteLock(500))
        {
            Messages.Clear();
            _lockSlim.ExitWriteLock();
        }
    }
    
    public IEnumerable<string> GetCapturedMessages(BaldwinEventMapper eventMapper)
    {
        var localCopy = new List<string>();
        // The lock is held only while copying, so parsing and mapping run outside it. Because this
        // is an iterator, the copy is taken when enumeration starts, not when the method is
        // called.
        if (_lockSlim.TryEnterReadLock(500))
        {
            localCopy = new List<string>(Messages);
            _lockSlim.ExitReadLock();    
        }
        
        foreach (var message in localCopy)
        {
            yield return DebugMessage.Parse(message, eventMapper).ToUploadFormat();
        }
    }
    
    internal void Capture(string message)
    {
        if (_lockSlim.TryEnterWriteLock(500))
        {
            Messages.Add(message);
            _lockSlim.ExitWriteLock();
        }
    }
}

public class DebugMessage
{
    /// <summary>
    /// Format is:
    ///
    /// TIME MODULE:LINE[LEVEL]: COMPONENT[EVENT]
    ///
    /// So start with a number and a dot, up to and including the next space. Then get everything up to the colon, then numbers.
    /// Thereafter we have the level message as a character within square brackets. Then we have an colon, and a space.
    /// Then component and event in square brackets.
    /// </summary>
    private static readonly Regex _messageRegex = new("(?<time>[0-9\\.]*)\\s(?<module>[^:]*):(?<line>[0-9]*)\\[(?<level>[A-Z])]:\\s(?<component>[A-Z0-9]*)\\[(?<event>[0-9A-Fa-f]*)]", RegexOptions.Compiled | RegexOptions.Singleline);
    /// <summary>
    /// This fallback accepts any text after the "[LEVEL]: " marker as the component, such as free
    /// text or a non-hex event.
    /// </summary>
    private static readonly Regex _simpleMessageRegex = new("(?<time>[0-9\\.]*)\\s(?<module>[^:]*):(?<line>[0-9]*)\\[(?<level>[A-Z])]:\\s(?<component>.*)", RegexOptions.Compiled | RegexOptions.Singleline);

    private DebugMessage(string rawMessage, string timeInSeconds, string module, string lineNumber, string level, string eventName)
    {
        RawMessage = rawMessage;
        TimeInSeconds = timeInSeconds;
        Module = module;
        LineNumber = lineNumber;
        Level = level;
        Event = eventName;
    }

    public static DebugMessage Parse(string rawMessage, BaldwinEventMapper mapper)
    {
        // For example, "12.5 app.c:42[I]: HFP[1A]" yields time "12.5", module "app.c", line "42",
        // level "I", component "HFP" and event "1A". That pair is then mapped to a name. The
        // pattern is unanchored, so the first match anywhere in the line is used.
        var match = _messageRegex.Match(rawMessage);
        if (match.Success)
        {
            var component = match.Groups["component"].Value;
            var eventHex = match.Groups["event"].Value;
            var eventName = mapper.MapEvent(component, eventHex);

            return new DebugMessage(rawMessage, match.Groups["time"].Value, match.Groups["module"].Value,
                match.Groups["line"].Value, match.Groups["level"].Value, eventName);
        }

        // The text after the level marker becomes the event unmapped, so it is re-emitted as
        // written.
        var match1 = _simpleMessageRegex.Match(rawMessage);
        if (match1.Success)
        {
            return new DebugMessage(rawMessage, match1.Groups["time"].Value, match1.Groups["module"].Value,
                match1.Groups["line"].Value, match1.Groups["level"].Value, match1.Groups["component"].Value);
        }

        // When neither pattern matches, the event is left empty, so ToUploadFormat returns the raw
        // line.
        return new DebugMessage(rawMessage, "0", "?", "0", "?", "");
    }

    public string RawMessage { get; }
    public string TimeInSeconds { get; }
    public string Module { get; }
    public string LineNumber { get; }
    public string Level { get; }
    public string Event { get; }

    public string ToUploadFormat()
    {
        // An empty event also occurs when the looser pattern captures nothing after the marker, or
        // when an empty component and event map to an empty key.
        if (string.IsNullOrEmpty(Event))
        {
            return RawMessage;
        }

        // The original COMPONENT[EVENT] text and anything after it are replaced by the mapped
        // name, giving "12.5 app.c:42[I]: " followed by the name.
        return $"{TimeInSeconds} {Module}:{LineNumber}[{Level}]: {Event}";
    }
}
