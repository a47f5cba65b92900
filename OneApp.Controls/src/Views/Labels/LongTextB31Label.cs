/*
 * Word-wrapping B31 label; its MaxLines of 0 becomes Int32.MaxValue on Android.
 */
namespace OneApp.Controls.Views.Labels;

public class LongTextB31Label : B31Label
{
    public LongTextB31Label()
    {
        LineBreakMode = LineBreakMode.WordWrap;
        MaxLines = 0;
    }
}
