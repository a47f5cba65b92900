// Stand-in for MPowerKit.Lottie (not served): how a Lottie animation repeats. The app names the
// reverse mode both `Reverse` and `REVERSE`; both mean the same mode here.
namespace MPowerKit.Lottie;

public enum RepeatMode
{
    Restart,
    Reverse,
    Infinite,
    REVERSE = Reverse
}
