/*
 * Base for the app's labels: it turns off OS font scaling, binds text and the accessibility
 * description to a LabelViewModel, and keeps spans and line limits consistent. Setting SpanText
 * rebuilds FormattedText through FormattedStringBuilder. That assignment re-enters
 * OnPropertyChanged, which gives every span the label's font size, a regular font where none is
 * set, and matching character spacing. MaxLines changes also pass through OnPropertyChanged, where
 * Android's 0 is widened to Int32.MaxValue.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Models.Common.Text;

namespace OneApp.Controls.Views.Labels;

public abstract class LabelBase : Label
{
    public FormattedText SpanText
    {
        get => (FormattedText)GetValue(SpanTextProperty);
        set => SetValue(SpanTextProperty, value);
    }

    public bool Multiline
    {
        get => (bool)GetValue(MultilineProperty);
        set => SetValue(MultilineProperty, value);
    }

    public LabelBase()
    {
        FontAutoScalingEnabled = false;
        CheckMaxLines();
    }

    /// <summary>
    /// Sets the binding context before SetupBindings so the Text bindings resolve against this view
    /// model. Each flag only switches a setting on, so a second attach does not undo bold, margin
    /// or width from the first. IsHeader replaces the subclass's heading level with level 1.
    /// </summary>
    public void AttachViewModel(LabelViewModel viewModel)
    {
        BindingContext = viewModel;
        SetupBindings();
        if (viewModel.IsBold) FontFamily = Typography.CreateFont(FontType.Bold);
        if (viewModel.IsHeader) SemanticProperties.SetHeadingLevel(this, SemanticHeadingLevel.Level1);
        if (viewModel.IsMultiline) Multiline = true;
        if (viewModel.AddMarginBottom) Margin = new Thickness(Margin.Left, Margin.Top, Margin.Right, SharedDimens.Spacing16);
        if (viewModel.RequireFullWidth) HorizontalOptions = LayoutOptions.Fill;
    }

    public void SetupBindings()
    {
        ControlBaseBinder.SetupControlBaseBindings(this);
        this.SetBinding(TextProperty, nameof(LabelViewModel.Text));
        this.SetBinding(AccessibilityBehaviour.DescriptionProperty, nameof(LabelViewModel.Text));
    }


    protected override void OnPropertyChanged([CallerMemberName]string ?propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(FormattedText))
        {
            if (FormattedText != null)
            {
                foreach (var span in FormattedText.Spans)
                {
                    // Spans take the FontSize in effect when FormattedText is set; a later
                    // FontSize change does not reach spans that already exist.
                    span.FontSize = FontSize;
                    span.FontFamily ??= Typography.CreateFont(FontType.Regular);
                    span.CharacterSpacing = Typography.CreateCharacterSpacing(FontSize, false);
                }
            }
        }
        else if (propertyName == nameof(MaxLines))
        {
            CheckMaxLines();
        }
    }

    private static void OnSpanTextChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is LabelBase label)
        {
            if (label.SpanText == null)
            {
                label.FormattedText = null;
            }
            else
            {
                label.FormattedText = new FormattedStringBuilder(label.SpanText);
                BreakIfCommandNotSupported(label);
            }
        }
    }

    private static void OnMultilineChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        if (bindable is LabelBase label)
        {
            var multiline = (bool)newvalue;
            // Turning Multiline on sets MaxLines to -1, meaning no limit. Turning it off leaves
            // MaxLines as it is and does not restore an earlier value.
            label.MaxLines = multiline ? -1 : label.MaxLines;
        }
    }

    private static void BreakIfCommandNotSupported(LabelBase label)
    {
        if (label.SpanText?.Spans?.Any(x => x.Command != null) == true)
        {
            // Pauses an attached debugger when a span carries a command and LineBreakMode is
            // neither NoWrap nor WordWrap; runs without a debugger are unaffected.
            if (label.LineBreakMode != LineBreakMode.NoWrap && label.LineBreakMode != LineBreakMode.WordWrap && Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }
    }

    private void CheckMaxLines()
    {
        if (DeviceInfo.Platform == DevicePlatform.Android && MaxLines == 0)
        {
            // The reassignment re-enters OnPropertyChanged through MaxLines, but stops there
            // because the value is no longer 0.
            MaxLines = Int32.MaxValue;
        }
    }

    public static readonly BindableProperty SpanTextProperty =
        BindableProperty.Create(nameof(SpanText), typeof(FormattedText), typeof(LabelBase), default(FormattedText), BindingMode.TwoWay, null, OnSpanTextChanged);

    public static readonly BindableProperty MultilineProperty =
        BindableProperty.Create(nameof(Multiline), typeof(bool), typeof(LabelBase), false, BindingMode.TwoWay, null, OnMultilineChanged);
}
