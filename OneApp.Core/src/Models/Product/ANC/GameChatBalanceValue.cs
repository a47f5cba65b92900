namespace OneApp.Core.Models.Product.ANC;

/// <summary>
/// The balance between game audio and chat audio.
/// </summary>
public class GameChatBalanceValue
{
    public GameChatBalanceValue(int level)
    {
        Level = level;
    }

    public int Level { get; }
}
