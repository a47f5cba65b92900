using System.Text;

namespace OneApp.Utilities.Messaging;

/// <summary>
/// This object contains a main text message, and a list of bullet messages
/// </summary>
public class BulletMessageBlock
{
    /// <summary>
    /// Big main text
    /// </summary>
    public string MainText { get; set; }

    /// <summary>
    /// Bullet points
    /// </summary>
    public List<string> Bullets { get; }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="mainText">Initial main text for the bullet point message</param>
    public BulletMessageBlock(string mainText)
    {
        MainText = mainText;
        Bullets = new List<string>();
    }

    /// <summary>
    /// Constructor with no main text
    /// </summary>
    public BulletMessageBlock()
        : this(string.Empty)
    {
    }

    /// <summary>
    /// Add a bullet point to this message
    /// </summary>
    /// <param name="bulletText">The text of the new bullet</param>
    /// <returns>This object</returns>
    public BulletMessageBlock AddBullet(string bulletText)
    {
        Bullets.Add(bulletText);

        return this;
    }

    /// <summary>
    /// Do a string version of the object, as seen in the log
    /// </summary>
    /// <returns>Make a string the log can display</returns>
    public string ToLogString()
    {
        // Example: main text "A" with bullets "b" and "c" gives "A;b;c"; a ';' inside a bullet
        // makes the result ambiguous.
        var result = new StringBuilder(MainText);
        foreach (var bullet in Bullets)
        {
            result.Append(";" + bullet);
        }

        return result.ToString();
    }
}
