/*
 * Builds a form field the first time a FormFieldViewModel arrives as binding context. It picks an
 * input control from the type of ActionViewModel and, when a title exists, stacks it under the
 * title in a two-row grid; otherwise it adds the input directly. An error label is always
 * appended, then an optional description. The _isInited flag stops later context changes from
 * rebuilding the children, so the layout keeps the shape of the first view model while bindings
 * follow any new context.
 */
using System.Diagnostics.CodeAnalysis;
using OneApp.Controls.Converters;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.Views.Text;

namespace OneApp.Controls.Views.ListItems.FormField;

/// <summary>
///     View to display the ViewModel.FormFieldViewModel.
/// </summary>
public class FormFieldView : VerticalStackLayout
{
    /// <summary>
    /// Set once GenerateView runs with a non-null view model; afterwards context changes only
    /// update bindings and never regenerate children.
    /// </summary>
    private bool _isInited;
    /// <summary>
    /// Stays null when ActionViewModel matches none of the switch arms in GenerateView.
    /// </summary>
    private InputBase? _actionView;

    public FormFieldView()
    {
        // Set additional properties
        this.SetBinding(IsVisibleProperty, nameof(IsVisible));
        Spacing = 0;
    }

    /// <summary>
    /// Only entry-based inputs respond; for editor, select or date inputs the call does nothing.
    /// </summary>
    public void SetFocus()
    {
        if (_actionView is EntryInput entryInput)
        {
            entryInput.Entry.Focus();
        }
    }


    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Init the view
        if (!_isInited && ViewModel != null)
        {
            GenerateView();
        }
    }

    private FormFieldViewModel? ViewModel => BindingContext as FormFieldViewModel;

    private void GenerateView()
    {
        if (ViewModel != null)
        {
            _isInited = true;
        }

        // Arms are tested top to bottom, so an AutofillEntryInputViewModel is caught by its own
        // arm before the EntryInputViewModel arm is tried.
        _actionView = ViewModel?.ActionViewModel switch
        {
            AutofillEntryInputViewModel => CreateAutofillEntryInput(),
            EntryInputViewModel => CreateEntryInput(),
            EditorInputViewModel => new EditorInput(),
            SelectInputViewModel => new SelectInput(),
            DateInputViewModel => new DateInput(),
            _ => null,
        };

        if (_actionView != null)
        {
            // The input gets the action view model as its own context, so its bindings resolve
            // against that object rather than against the form field view model.
            _actionView.BindingContext = ViewModel?.ActionViewModel;
        }

        // The child order this produces is title grid or bare input first, then the error label,
        // then the description.
        if (ViewModel?.Title != null)
        {
            GenerateTitle();
        }
        else
        {
            // Only add this if the title hasn't been generated, otherwise the action view gets generated twice.
            Children.Add(_actionView);
        }

        GenerateError();

        if (ViewModel?.Description != null)
        {
            GenerateDescription();
        }
    }

    [SuppressMessage("MethodDocumentation", "DME0005")]
    private AutofillEntryInput CreateAutofillEntryInput()
    {
        var autofillEntryInput = new AutofillEntryInput();

        if (ViewModel?.ActionViewModel is AutofillEntryInputViewModel autofillEntryInputViewModel)
        {
            if (autofillEntryInputViewModel.ReturnCommand is { } returnCommand)
            {
                autofillEntryInput.Entry.ReturnCommand = returnCommand;
            }
        }

        // Defaults to true when the expression yields null.
        autofillEntryInput.Entry.IsTextPredictionEnabled = ViewModel?.IsTextPredictionEnabled ?? true;

        return autofillEntryInput;
    }

    [SuppressMessage("MethodDocumentation", "DME0005")]
    private EntryInput CreateEntryInput()
    {
        var entryInput = new EntryInput();

        if (ViewModel?.ActionViewModel is EntryInputViewModel inputViewModel)
        {
            if (inputViewModel.ReturnCommand is { } returnCommand)
            {
                entryInput.Entry.ReturnCommand = returnCommand;
            }
        }

        // Defaults to true when the expression yields null.
        entryInput.Entry.IsTextPredictionEnabled = ViewModel?.IsTextPredictionEnabled ?? true;

        return entryInput;
    }

    private void GenerateTitle()
    {
        // Row 0 holds the title and row 1 the input; both rows size to their content.
        var grid = new Grid
        {
            RowDefinitions =
            [
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto }
            ]
        };

        var inputTitleView = new InputTitleView();
        inputTitleView.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, nameof(ViewModel.Title));

        Grid.SetRow(inputTitleView, 0);
        grid.Children.Add(inputTitleView);
        if (_actionView != null)
        {
            Grid.SetRow(_actionView, 1);
            grid.Children.Add(_actionView);
        }

        // View level semantic for the whole ActionField (i.e. entry, date, dropdown)
        var semanticActionViewType = ViewModel?.ActionViewModel switch
        {
            SelectInputViewModel => AccessibilityViewType.Dropdown,
            DateInputViewModel => AccessibilityViewType.Date,
            _ => AccessibilityViewType.TextField,
        };

        // Select maps to Dropdown and Date to Date; entry, editor and any other type fall back to
        // TextField.
        AccessibilityHelper.SetAccessibilityRole(grid, semanticActionViewType);
        // Need to use focus because it gets refocused with RalvinexAccessibility (in case of swiping)
        AccessibilityHelper.SetAndroidAction(grid, () => _actionView?.Focus());

        // The grid inherits the FormFieldView context, so the paths go through ActionViewModel;
        // the converter merges title, value, placeholder and password flag into one spoken
        // description.
        grid.SetBinding(
            AccessibilityBehaviour.DescriptionProperty,
            new MultiBinding()
            {
                Bindings =
                [
                    new Microsoft.Maui.Controls.Binding(nameof(ViewModel.Title)),
                    new Microsoft.Maui.Controls.Binding("ActionViewModel.Value", BindingMode.OneWay),
                    new Microsoft.Maui.Controls.Binding("ActionViewModel.Placeholder", BindingMode.OneWay),
                    new Microsoft.Maui.Controls.Binding("ActionViewModel.IsPassword", BindingMode.OneWay),
                ],
                Converter = new SemanticFormFieldConverter()
            });

        Children.Add(grid);
    }

    private void GenerateError()
    {
        var inputErrorView = new InputErrorView();
        // Visibility follows Error, the shown text comes from ShownError and the spoken text from
        // ErrorText, so these three can differ.
        inputErrorView.SetBinding(IsVisibleProperty, nameof(ViewModel.Error));
        inputErrorView.SetBinding(
            Microsoft.Maui.Controls.Label.FormattedTextProperty,
            nameof(ViewModel.ShownError),
            converter: new FormattedStringConverter());

        inputErrorView.SetBinding(AccessibilityBehaviour.DescriptionProperty, nameof(ViewModel.ErrorText));
        AccessibilityHelper.SetAccessibilityRole(inputErrorView, AccessibilityViewType.Error);

        Children.Add(inputErrorView);
    }

    private void GenerateDescription()
    {
        // Alignment is read once at build time and is not bound, so later changes to
        // AlignDescriptionRight have no effect.
        var descriptionView = new DescriptionView
        {
            HorizontalTextAlignment = ViewModel?.AlignDescriptionRight == true
                ? TextAlignment.End
                : TextAlignment.Start,
        };
        descriptionView.SetBinding(
            Microsoft.Maui.Controls.Label.FormattedTextProperty,
            nameof(ViewModel.Description),
            converter: new FormattedStringConverter());

        descriptionView.SetBinding(AccessibilityBehaviour.DescriptionProperty, nameof(ViewModel.SemanticDescription));
        descriptionView.SetBinding(AccessibilityBehaviour.RoleProperty, nameof(ViewModel.SemanticDescriptionType));
        // The same Description value feeds both the visible text and the accessibility links.
        descriptionView.SetBinding(AccessibilityBehaviour.ViewLinksProperty, nameof(ViewModel.Description));

        Children.Add(descriptionView);
    }
}
