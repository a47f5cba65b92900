/*
 * Holds one flag recording whether the user opted into beta software.
 */
namespace OneApp.Core.Models.Product
{
    public class BetaProgram
    {
        public bool OptInBetaSoftware { get; set; }
    }
}
