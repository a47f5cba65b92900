using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.Views.Custom;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.FormField;

/// <summary>
///     Represents an input that uses an entry. (Normal texts)
/// </summary>
public class EntryInput : InputBase
{
    /// <summary>
    /// The behavior has its own binding context, set in OnBindingContextChanged, and its Mask
    /// binding resolves against that context.
    /// </summary>
    private readonly MaskedBehavior _maskedBehavior = new();
    
    private readonly CustomNonFramedEntry _entry = new();

    /// <summary>
    /// SetupView runs from the constructor and reads the virtual Entry property, so a subclass that
    /// overrides Entry must have its entry ready before this constructor runs.
    /// </summary>
    public EntryInput()
    {
        // Call setup methods
        SetupView();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        
        // Assign the binding context in the masked behavior here manually because it doesnt inherit from the parent
        // binding context. Why?! I have not the slightest idea.
        if (BindingContext is EntryInputViewModel formFieldViewModel)
        {
            // The behavior's context changes only when the new context is an EntryInputViewModel;
            // any other context leaves the previous one in place.
            _maskedBehavior.BindingContext = formFieldViewModel;
        }
    }

    /// <summary>
    /// Keeps the public properties of CustomNonFramedEntry from being trimmed, because the bindings
    /// below reach them by name.
    /// </summary>
    public virtual Microsoft.Maui.Controls.Entry Entry { [DynamicDependency(DynamicallyAccessedMemberTypes.PublicProperties, typeof(CustomNonFramedEntry))] get => _entry; }

    /// <summary>
    /// IsTouched is set before the lost-focus event is raised, so handlers of that event already
    /// see the field as touched.
    /// </summary>
    public virtual void OnUnfocus()
    {
        if (BindingContext is EntryInputViewModel vm)
        {
            vm.IsTouched = true;
            vm.RaiseLostFocus();
        }
    }
    
    private void SetupView()
    {
        // A disabled entry is drawn at half opacity and an enabled one at full opacity.
        var boolToObjectConverter = new BoolToObjectConverter
        {
            FalseObject = 0.5,
            TrueObject = 1
        };

        // ENTRY SETUP

        // Setup general entry props
        Entry.FontFamily = "RalvinexSupreme-Regular";
        Entry.FontSize = 15;
        Entry.Margin = new Thickness(8, 0);
        Entry.BackgroundColor = RalvinexColors.ActionGrey;

        // Bind entry props

        // Bind enabled prop
        Entry.SetBinding(Microsoft.Maui.Controls.Entry.IsEnabledProperty, nameof(IsEnabled));

        // Set the opacity depending on the IsEnabled property
        Entry.SetBinding(
            Microsoft.Maui.Controls.Entry.OpacityProperty,
            nameof(IsEnabled),
            converter: boolToObjectConverter);

        // Bind keyboard to the keyboard flag
        Entry.SetBinding(Microsoft.Maui.Controls.Entry.KeyboardProperty, nameof(EntryInputViewModel.KeyboardFlag));

        // Bind the value of the entry to the viewmodel prop
        Entry.SetBinding(Microsoft.Maui.Controls.Entry.TextProperty, nameof(EntryInputViewModel.Value), BindingMode.TwoWay);
        
        // Bind the max length
        Entry.SetBinding(Microsoft.Maui.Controls.Entry.MaxLengthProperty, nameof(EntryInputViewModel.MaxLength));
        
        // Bind the entry props
        Entry.SetBinding(Microsoft.Maui.Controls.Entry.PlaceholderProperty, nameof(EntryInputViewModel.Placeholder));
        Entry.SetBinding(Microsoft.Maui.Controls.Entry.PlaceholderColorProperty, nameof(EntryInputViewModel.PlaceholderColor));
        Entry.SetBinding(Microsoft.Maui.Controls.Entry.IsPasswordProperty, nameof(EntryInputViewModel.IsPassword));
        Entry.SetBinding(Microsoft.Maui.Controls.Entry.IsTextPredictionEnabledProperty, nameof(EntryInputViewModel.AutoCorrectEnabled));
        // Bind the return command
        Entry.SetBinding(Microsoft.Maui.Controls.Entry.ReturnCommandProperty, nameof(EntryInputViewModel.ReturnCommand));
        
        // Hide entry for accessibility views
        AccessibilityHelper.SetIsInAccessibleTree(Entry, false);

        // Bind the mask format
        _maskedBehavior.SetBinding(MaskedBehavior.MaskProperty, nameof(EntryInputViewModel.MaskFormat));

        // Important: Add the behavior last to ensure the command is executed properly
        Entry.Behaviors.Add(_maskedBehavior);
        
        // Setup unfocus
        var eventToCommandBehavior = new EventToCommandBehavior()
        {
            EventName = "Unfocused",
            Command = new RelayCommand(OnUnfocus)
        };
        // Unfocused is routed to OnUnfocus and added after the masked behavior, keeping that
        // behavior first in the list.
        Entry.Behaviors.Add(eventToCommandBehavior);
        
        // Add the entry to the view
        Children.Add(Entry);
    }
}
