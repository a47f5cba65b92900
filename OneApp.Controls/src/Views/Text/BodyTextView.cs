using OneApp.Controls.ViewModels.Text;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Common.Text;
using OneApp.Styles;

namespace OneApp.Controls.Views.Text;

/// <summary>
/// Body text of a page with an optional grey meta text below it. Each text can be plain or
/// formatted (spans); a text left empty is not shown.
/// </summary>
public class BodyTextView : ContentView
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(BodyTextView), default(string), propertyChanged: OnTextsChanged);

    public static readonly BindableProperty SpanTextProperty =
        BindableProperty.Create(nameof(SpanText), typeof(FormattedText), typeof(BodyTextView), default(FormattedText), propertyChanged: OnTextsChanged);

    public static readonly BindableProperty MetaTextProperty =
        BindableProperty.Create(nameof(MetaText), typeof(string), typeof(BodyTextView), default(string), propertyChanged: OnTextsChanged);

    public static readonly BindableProperty MetaSpanTextProperty =
        BindableProperty.Create(nameof(MetaSpanText), typeof(FormattedText), typeof(BodyTextView), default(FormattedText), propertyChanged: OnTextsChanged);

    private readonly B31Label _bodyLabel = new();
    private readonly B21Label _metaLabel = new() { TextColor = RalvinexColors.MetaGrey };

    public BodyTextView()
    {
        Margin = new Thickness(16, 8);
        Content = new VerticalStackLayout
        {
            Spacing = 8,
            Children = { _bodyLabel, _metaLabel }
        };
        UpdateLabels();
    }

    /// <summary>
    /// Binds the four texts to the view model's.
    /// </summary>
    public BodyTextView(BodyTextViewModel viewModel) : this()
    {
        BindingContext = viewModel;
        this.SetBinding(TextProperty, nameof(BodyTextViewModel.Text));
        this.SetBinding(SpanTextProperty, nameof(BodyTextViewModel.SpanText));
        this.SetBinding(MetaTextProperty, nameof(BodyTextViewModel.MetaText));
        this.SetBinding(MetaSpanTextProperty, nameof(BodyTextViewModel.MetaSpanText));
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public FormattedText SpanText
    {
        get => (FormattedText)GetValue(SpanTextProperty);
        set => SetValue(SpanTextProperty, value);
    }

    public string MetaText
    {
        get => (string)GetValue(MetaTextProperty);
        set => SetValue(MetaTextProperty, value);
    }

    public FormattedText MetaSpanText
    {
        get => (FormattedText)GetValue(MetaSpanTextProperty);
        set => SetValue(MetaSpanTextProperty, value);
    }

    private static void OnTextsChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((BodyTextView)bindable).UpdateLabels();
    }

    private void UpdateLabels()
    {
        // The formatted text wins over the plain one when both are set.
        SetLabel(_bodyLabel, Text, SpanText);
        SetLabel(_metaLabel, MetaText, MetaSpanText);
    }

    private static void SetLabel(LabelBase label, string text, FormattedText spanText)
    {
        if (spanText != null)
        {
            label.SpanText = spanText;
        }
        else
        {
            label.SpanText = null;
            label.Text = text;
        }
        label.IsVisible = spanText != null || !string.IsNullOrEmpty(text);
    }
}
