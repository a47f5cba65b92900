using Microsoft.Maui.Controls;
using OneApp.Core.Models.Images;
using System.Windows.Input;
using OneApp.Core.Models.Common.Text;

namespace OneApp.Controls.Helpers.Accessibility;

/// <summary>
/// Provides attached properties for configuring accessibility behaviors on Maui visual elements.
/// </summary>
public class AccessibilityBehaviour : Behavior<VisualElement>
{
    /// <summary>
    /// Attached property defining the accessibility description for a visual element.
    /// </summary>
    public static readonly BindableProperty DescriptionProperty
        = BindableProperty.CreateAttached(
            "Description",
            typeof(string),
            typeof(AccessibilityBehaviour),
            null,
            propertyChanged: OnDescriptionChanged);

    /// <summary>
    /// Attached property defining the accessibility role (e.g. Button, Link) of a visual element.
    /// </summary>
    public static readonly BindableProperty RoleProperty
        = BindableProperty.CreateAttached(
            "Role",
            typeof(AccessibilityViewType),
            typeof(AccessibilityBehaviour),
            null,
            propertyChanged: OnRoleChanged);

    /// <summary>
    /// Attached property defining a clickable text label with <see cref="FormattedText"/> content.
    /// </summary>
    public static readonly BindableProperty ViewLinksProperty
        = BindableProperty.CreateAttached(
            "ViewLink",
            typeof(FormattedText),
            typeof(AccessibilityBehaviour),
            null,
            propertyChanged: OnViewLinkChanged);

    /// <summary>
    /// Attached property for defining custom accessibility actions on Android devices.
    /// </summary>
    public static readonly BindableProperty AndroidCommandProperty
        = BindableProperty.CreateAttached(
            "AndroidCommand",
            typeof(ICommand),
            typeof(AccessibilityHelper),
            null,
            propertyChanged: OnAndroidCommandChanged);

    /// <summary>
    /// Attached property for defining a command parameter used in Android accessibility actions.
    /// </summary>
    public static readonly BindableProperty AndroidCommandParameterProperty
        = BindableProperty.CreateAttached(
            "AndroidCommandParameter",
            typeof(object),
            typeof(AccessibilityHelper),
            null,
            propertyChanged: OnAndroidCommandChanged);

    /// <summary>
    /// Handles changes to the accessibility description attached property.
    /// If a visual element is assigned a new accessibility description, it updates the accessibility metadata.
    /// </summary>
    /// <param name="bindable">The object containing the attached property.</param>
    /// <param name="oldValue">The previous value of the accessibility description (not used).</param>
    /// <param name="newValue">The new value of the accessibility description.</param>
    private static void OnDescriptionChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // A null or empty description is ignored, so clearing the attached value keeps the
        // previous description.
        if (bindable is VisualElement element && newValue is string description && !string.IsNullOrEmpty(description))
        {
            AccessibilityHelper.SetDescription(element, description);
        }
    }

    /// <summary>
    /// Handles changes to the accessibility role attached property.
    /// If a visual element is assigned a new accessibility role, it updates the custom role (class name)
    /// and the hint of the element.
    /// </summary>
    /// <param name="bindable">The object containing the attached property.</param>
    /// <param name="oldValue">The previous value of the role (not used).</param>
    /// <param name="newValue">The new value of the accessibility role.</param>
    private static void OnRoleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // The role is applied when it is set; changing it again wraps one more accessibility
        // delegate around the existing one.
        if (bindable is VisualElement element && newValue is AccessibilityViewType newRole)
        {
            AccessibilityHelper.SetAccessibilityRole(element, newRole);
        }
    }

    /// <summary>
    /// Handles changes to the sub view link attached property.
    /// If a view contains a new clickable sub text, configure gesture recognizers
    /// </summary>
    /// <param name="bindable">The object containing the attached property.</param>
    /// <param name="oldValue">The previous value of the attributed clickable text (not used).</param>
    /// <param name="newValue">The new value of the attributed clickable text.</param>
    private static void OnViewLinkChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // Only Labels are handled; on any other element this property has no effect.
        if (bindable is Label element && newValue is FormattedText text)
        {
            element.ConfigureGestureRecognizer(text);
        }
    }

    /// <summary>
    /// Sets the click action for the specified <see cref="Element"/> when it is displayed in Android.
    /// </summary>
    private static void OnAndroidCommandChanged(BindableObject bindable, object oldValue, object newValue)
    {
        // Runs for both the command and the parameter, so each change registers a fresh click
        // handler; SetAndroidAction removes the previous one.
        if (bindable is not Element element) return;

        // Command and parameter are read at click time, so a later parameter change is used
        // without re-registering.
        element.SetAndroidAction(() =>
        {
            var command = element.GetValue(AndroidCommandProperty) as ICommand;
            var parameter = element.GetValue(AndroidCommandParameterProperty);
            // CanExecute is checked each time, so a disabled command makes the click do nothing.
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        });
    }
}
