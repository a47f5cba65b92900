/*
 * Plain settable counts and flags; the empty constructor leaves each at zero or false.
 */
namespace OneApp.Core.Models.Product.Gesture;

public class GestureCustomisationNavigationModel
{
    public GestureCustomisationNavigationModel()
    {
    }

    public int Count { get; set; }

    public bool AreMostEnabled { get; set; }

    public int MaxCount { get; set; }

    public bool AreAllTheSame { get; set; }
}
