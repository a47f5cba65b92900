/*
 * Builds, in code, a page of stacked texts about extended support, in which a label and a checkbox
 * row are shown in turn depending on IsComingFromSignUp. The label texts are copied from the view
 * model once, at construction. The visibility, the checkbox state and its accessibility
 * description are bound by property name and resolve against the page's binding context.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Auth;
using SkiaSharp;

namespace OneApp.Pages.Auth;

public class SeeMoreExtendedSupportPage : ContentArchetype
{
    private readonly SeeMoreExtendedSupportPageModel _viewModel;

    public SeeMoreExtendedSupportPage(SeeMoreExtendedSupportPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        SetupUIElements();
    }

    private void SetupUIElements()
    {
        StackLayout containerStackLayout = new StackLayout
        {
            Margin = SharedDimens.Spacing16,
            Spacing = SharedDimens.Spacing24
        };
        Container = containerStackLayout;

        var mainTextLabel = CreateMainTextLabel();
        containerStackLayout.Children.Add(mainTextLabel);

        var viewSignInUncheckBoxLabel = CreateViewForUncheckingLater();
        containerStackLayout.Children.Add(viewSignInUncheckBoxLabel);

        var viewSignUpCheckBox = CreateViewForCheckingNow();
        containerStackLayout.Children.Add(viewSignUpCheckBox);
    }

    private View CreateMainTextLabel()
    {
        return new B11Label
        {
            MaxLines = 0,
            LineBreakMode = LineBreakMode.WordWrap,
            Text = _viewModel.MainText
        };
    }

    private View CreateViewForUncheckingLater()
    {
        var b21UnCheckBoxLabel = new B22Label
        {
            MaxLines = 0,
            LineBreakMode = LineBreakMode.WordWrap,
            Text = _viewModel.UncheckBoxLaterText
        };
        // Shown only when IsComingFromSignUp is true. The checkbox row below uses the inverse, so
        // exactly one of the two appears.
        b21UnCheckBoxLabel.SetBinding(IsVisibleProperty, nameof(_viewModel.IsComingFromSignUp));

        return b21UnCheckBoxLabel;
    }

    private View CreateViewForCheckingNow()
    {
        // The star column lets the explanation wrap in the remaining width, while the Auto column
        // sizes to the checkbox.
        var viewCheckBoxNow = new Grid
        {
            ColumnDefinitions =
            [
                new ColumnDefinition
                {
                    Width = GridLength.Star
                },
                new ColumnDefinition
                {
                    Width = GridLength.Auto
                }
            ]
        };
        viewCheckBoxNow.SetBinding(IsVisibleProperty, nameof(_viewModel.IsComingFromSignUp),
            converter: new InvertedBoolConverter());

        var labelForCheckingNow = new B21Label
        {
            MaxLines = 0,
            LineBreakMode = LineBreakMode.WordWrap,
            Text = _viewModel.UncheckBoxExplanationText
        };
        viewCheckBoxNow.AddWithSpan(labelForCheckingNow);

        var checkBox = new CheckBox
        {
            Margin = new Thickness(16, 0)
        };
        viewCheckBoxNow.AddWithSpan(checkBox, column: 1);
        // Two-way, so ticking the box writes IsProactiveSupportAccepted back to the view model.
        checkBox.SetBinding(CheckBox.IsCheckedProperty, nameof(_viewModel.IsProactiveSupportAccepted), mode: BindingMode.TwoWay);

        // Feeds an empty string, the explanation text and the checked state to
        // SemanticCheckboxConverter, so the description is recomputed whenever either bound
        // property changes.
        var accessibilityBinding = new MultiBinding
        {
            Bindings = new Collection<BindingBase>
            {
                new Binding { Source = string.Empty },
                new Binding(nameof(_viewModel.UncheckBoxExplanationText)),
                new Binding(nameof(_viewModel.IsProactiveSupportAccepted))
            },
            Converter = new SemanticCheckboxConverter()
        };
        // Gives the whole row the checkbox role so that it carries the combined description bound
        // below.
        viewCheckBoxNow.SetAccessibilityRole(
            AccessibilityViewType.CheckBox);
        viewCheckBoxNow.SetBinding(AccessibilityBehaviour.DescriptionProperty, accessibilityBinding);

        return viewCheckBoxNow;
    }
}
