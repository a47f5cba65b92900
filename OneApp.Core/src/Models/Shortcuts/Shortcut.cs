/*
 * Holds an immutable shortcut entry whose title, subtitle, action and image are set once in the
 * constructor, while its identity rests on Id alone.
 */
using System;
using System.Collections.Generic;

namespace OneApp.Core.Models.Shortcuts;

public class Shortcut : IEquatable<Shortcut>
{
    public Shortcut(string id, string title, string subtitle, Action action, ShortcutImage shortcutImage = ShortcutImage.Settings)
    {
        Id = id;
        Title = title;
        Subtitle = subtitle;
        Action = action;
        ShortcutImage = shortcutImage;
    }

    public string Id { get; }

    public string Title { get; }

    public string Subtitle { get; }

    public Action Action { get; }

    public ShortcutImage ShortcutImage { get; }

    public override bool Equals(object other) => Equals(other as Shortcut);

    /// <summary>
    /// A null argument gives false; only Id is compared, ordinally, so title, subtitle, action and
    /// image are ignored.
    /// </summary>
    public bool Equals(Shortcut other) => other?.Id.Equals(Id) ?? false;

    /// <summary>
    /// Hashes Id only, matching Equals so equal shortcuts hash alike.
    /// </summary>
    public override int GetHashCode() => 2108858624 + EqualityComparer<string>.Default.GetHashCode(Id);
}
