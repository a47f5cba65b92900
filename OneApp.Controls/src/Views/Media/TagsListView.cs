using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Media;

/// <summary>
/// Row of a <see cref="TagsViewModel"/>'s tags; a tap on a tag runs its command. Standard and
/// bordered tags are outlined, green and yellow ones filled in their colour.
/// </summary>
public class TagsListView : ContentView
{
    public TagsListView()
    {
        var layout = new HorizontalStackLayout { Spacing = 4 };
        BindableLayout.SetItemTemplate(layout, new DataTemplate(CreateTagView));
        layout.SetBinding(BindableLayout.ItemsSourceProperty, nameof(TagsViewModel.Tags));
        Content = layout;
    }

    private static object CreateTagView()
    {
        var label = new B31Label { VerticalOptions = LayoutOptions.Center };
        label.SetBinding(Label.TextProperty, $"{nameof(TagViewModel.LabelVM)}.{nameof(LabelViewModel.Text)}");

        var tag = new Border
        {
            Padding = new Thickness(4, 0),
            StrokeShape = new RoundRectangle { CornerRadius = 2 },
            Content = label
        };
        tag.BindingContextChanged += (_, _) =>
        {
            if (tag.BindingContext is TagViewModel tagViewModel)
            {
                ApplyStyle(tag, label, tagViewModel.TagStyle);
            }
        };

        var tapGesture = new TapGestureRecognizer();
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(TagViewModel.TagTappedCommand));
        tag.GestureRecognizers.Add(tapGesture);
        return tag;
    }

    private static void ApplyStyle(Border tag, Label label, TagStyleTypesEnum tagStyle)
    {
        switch (tagStyle)
        {
            case TagStyleTypesEnum.Green:
                tag.StrokeThickness = 0;
                tag.BackgroundColor = RalvinexColors.RalvinexGreen;
                label.TextColor = RalvinexColors.RalvinexBlack;
                break;
            case TagStyleTypesEnum.Yellow:
                tag.StrokeThickness = 0;
                tag.BackgroundColor = RalvinexColors.RalvinexYellow;
                label.TextColor = RalvinexColors.RalvinexBlack;
                break;
            default:
                tag.StrokeThickness = 1;
                tag.Stroke = RalvinexColors.MetaGrey;
                tag.BackgroundColor = RalvinexColors.Transparent;
                label.TextColor = RalvinexColors.MetaGrey;
                break;
        }
    }
}
