using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.Views.Custom;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.FormField;

/// <summary>
///     Represents an input that uses an editor (multi-line texts). Its height follows the view
///     model's number of lines.
/// </summary>
public class EditorInput : InputBase
{
    private readonly CustomNonFramedEditor _editor = new();

    public EditorInput()
    {
        _editor.FontFamily = "RalvinexSupreme-Regular";
        _editor.FontSize = 15;
        _editor.Margin = new Thickness(8, 0);
        _editor.BackgroundColor = RalvinexColors.ActionGrey;
        _editor.AutoSize = EditorAutoSizeOption.Disabled;

        _editor.SetBinding(Editor.TextProperty, nameof(EditorInputViewModel.Value), BindingMode.TwoWay);
        _editor.SetBinding(Editor.PlaceholderProperty, nameof(EditorInputViewModel.Placeholder));
        _editor.SetBinding(Editor.IsEnabledProperty, nameof(IsEnabled));
        this.SetBinding(HeightRequestProperty, nameof(EditorInputViewModel.HeightRequest));

        Children.Add(_editor);
    }
}
