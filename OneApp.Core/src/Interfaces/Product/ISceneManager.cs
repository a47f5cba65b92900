/*
 * Sets a gain for a named source and a directivity for a speaker id.
 */
namespace OneApp.Core.Interfaces.Product
{
    public interface ISceneManager
    {
        Task<bool> SetSourceGainAsync(double sourceGain, string source);

        Task<bool> SetDirectivityAsync(string speakerId, string directivity);
    }
}
