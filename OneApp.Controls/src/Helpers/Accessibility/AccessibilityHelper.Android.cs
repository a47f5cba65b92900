using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.Core.View.Accessibility;
using Java.Lang;
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Common.Text;
using OneApp.Styles;
using OneApp.Strings;
using Microsoft.Maui.Platform;
using OneApp.Core.Extensions;
using OneApp.Utilities.Extensions;
using Attribute = System.Attribute;
using HorizontalAlignment = Microsoft.Maui.TextAlignment;
using Microsoft.Maui.Controls.Shapes;
using View = Android.Views.View;

namespace OneApp.Controls.Helpers.Accessibility;

/// <summary>
/// A class providing helpers for making views accessible.
/// </summary>
public static class AccessibilityHelper
{
    /// <summary>
    /// Holds the click handler last attached by SetAndroidAction so it can be detached before a new
    /// one is added.
    /// </summary>
    private static readonly BindableProperty ClickHandlerProperty
        = BindableProperty.CreateAttached(
            "ClickHandler",
            typeof(EventHandler),
            typeof(AccessibilityHelper),
            null);

    /// <summary>
    /// Records that a view got a custom click action; DisableBackgroundContent reads it to keep
    /// such a view focusable.
    /// </summary>
    private static readonly BindableProperty HasAndroidActionProperty
        = BindableProperty.CreateAttached(
            "HasAndroidAction",
            typeof(bool),
            typeof(AccessibilityBehaviour),
            false);

    private static void SetHasAndroidAction(BindableObject view, bool value) =>
        view.SetValue(HasAndroidActionProperty, value);

    private static bool GetHasAndroidAction(BindableObject view) =>
        (bool)view.GetValue(HasAndroidActionProperty);

    /// <summary>
    /// Sets the accessibility description for a given element.
    /// </summary>
    /// <param name="element">The element to set the description for.</param>
    /// <param name="description">The description text.</param>
    public static void SetDescription(this Element element, string description) =>
        SemanticProperties.SetDescription(element, description);

    /// <summary>
    /// Sets the accessibility name for a given element.
    /// </summary>
    /// <param name="element">The element to set the name for.</param>
    /// <param name="name">The name text.</param>
    public static void SetName(this Element element, string name) =>
        AutomationProperties.SetName(element, name);

    /// <summary>
    /// Gets the accessibility description from a given element.
    /// </summary>
    /// <param name="element">The element to retrieve the description from.</param>
    /// <returns>The description text, or <c>null</c> if not set.</returns>
    public static string GetDescription(this Element element) =>
        SemanticProperties.GetDescription(element);

    /// <summary>
    /// Sets the accessibility hint for a given element.
    /// </summary>
    /// <param name="element">The element to set the hint for.</param>
    /// <param name="hint">The hint text.</param>
    public static void SetHint(this VisualElement element, string hint) =>
        SemanticProperties.SetHint(element, hint);

    /// <summary>
    /// Sets whether the element should be included in the accessibility tree.
    /// </summary>
    /// <param name="element">The element to set the property for.</param>
    /// <param name="isInAccessibleTree"> <c>true</c> to include the element in the accessibility tree; otherwise, <c>false</c>.</param>
    public static void SetIsInAccessibleTree(this VisualElement element, bool isInAccessibleTree) =>
        AutomationProperties.SetIsInAccessibleTree(element, isInAccessibleTree);

    /// <summary>
    /// Determines whether the screen reader or hardware keyboard is active on the device.
    /// </summary>
    /// <returns>A value of <c>true</c> if accessibility support is enabled or a hardware keyboard is available;
    /// otherwise, <c>false</c>.</returns>
    public static bool IsVoiceOverOrKeyboardActive()
    {
        // The application context is used, so this can be called without an activity.
        var context = Android.App.Application.Context;
        var accessibilityManager = (AccessibilityManager)context.GetSystemService(Context.AccessibilityService);
        var configuration = context.Resources?.Configuration;

        // Counts as active only when a hardware keyboard is attached and not hidden.
        bool isKeyboardActive = configuration?.HardKeyboardHidden == HardKeyboardHidden.No;
        // Touch exploration must also be on, so an accessibility service without it, such as one
        // that is not a screen reader, does not count.
        bool isAccessibilityEnabled = accessibilityManager is
        {
            IsEnabled: true, IsTouchExplorationEnabled: true
        };

        return isKeyboardActive || isAccessibilityEnabled;
    }

    /// <summary>
    /// Determine a label text based on image type.
    /// </summary>
    /// <param name="imageType">The type of image to determine text for.</param>
    /// <returns>A description text based on the type of image.</returns>
    public static string GetDescriptionFromImageType(ImageType imageType)
    {
        // Unknown image types yield an empty string, not null.
        return imageType switch
        {
            ImageType.Facebook => FeatureResources.VoiceOverSigninwithAccount.SafeFormat("Facebook"),
            ImageType.Google => FeatureResources.VoiceOverSigninwithAccount.SafeFormat("Google"),
            ImageType.Apple => FeatureResources.VoiceOverSigninwithAccount.SafeFormat("Apple"),
            ImageType.Microsoft => FeatureResources.VoiceOverSigninwithAccount.SafeFormat("Microsoft"),
            ImageType.WeChat => FeatureResources.WeChatSignIn,
            _ => string.Empty,
        };
    }

    /// <summary>
    /// Sets up tap gesture recognition for a label when accessibility or keyboard support is enabled and only if there is no tap gesture recognition already.
    /// </summary>
    /// <param name="label">The label to configure gesture recognition on.</param>
    /// <param name="text">The <see cref="FormattedText"/> content containing one or more tappable link spans.</param>
    public static void ConfigureGestureRecognizer(this Label label, FormattedText text)
    {
        // Decided once, when the text is set: if TalkBack or a keyboard is turned on later, no
        // recognizer is added until the text changes again.
        if (!IsVoiceOverOrKeyboardActive() || label.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            return;

        // The label has to be in the accessibility tree to receive the screen reader's tap.
        label.SetIsInAccessibleTree(true);

        label.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = new Command(async void () =>
            {
                // Spans are filtered at tap time, so edits to the same FormattedText after setup
                // are picked up.
                var linkSpans = text.Spans.Where(s => s.Command != null && !string.IsNullOrEmpty(s.Text)).ToList();
                if (linkSpans.Count == 0) return;

                // A single link runs at once with no picker.
                if (linkSpans.Count == 1)
                {
                    try
                    {
                        linkSpans[0].Command?.Execute(null);
                        return;
                    }
                    catch (System.Exception e)
                    {
                        // If the single link throws, the error is logged and the action sheet
                        // below is shown with that one link.
                        Console.WriteLine(e);
                    }
                }

                var labels = linkSpans.Select(s => s.Text).ToArray();
                // Needs Application.Current and MainPage to be set, or this throws inside an async
                // void command and is not caught.
                var selectedText = await Microsoft.Maui.Controls.Application.Current!.MainPage!.DisplayActionSheet(
                    FeatureResources.VoiceOverChooseoption,
                    FeatureResources.TroubleshootDialogCancel,
                    null,
                    labels);

                // Picks by text, so two links with the same text always resolve to the first;
                // cancel or dismiss matches nothing and runs no command.
                var selectedSpan = linkSpans.FirstOrDefault(s => s.Text == selectedText);

                selectedSpan?.Command?.Execute(null);
            })
        });
    }

    /// <summary>
    /// Configures the accessibility role of a Maui <see cref="VisualElement" /> for Android TalkBack.
    /// </summary>
    /// <param name="element">The visual element to configure.</param>
    /// <param name="viewType">The desired accessibility role (Button, Image, Link, Header).</param>
    public static void SetAccessibilityRole(this VisualElement element, AccessibilityViewType viewType) =>
        element.WithPlatformView<View>(nativeView =>
        {
            // AutomationId is used as the spoken content description and replaces any earlier one;
            // with no AutomationId it is cleared to an empty string.
            nativeView.ContentDescription = element.AutomationId ?? string.Empty;

            // Header shares ImageView's class name, and the delegate also marks it as a heading;
            // Link and the other roles get no class name.
            string className = viewType switch
            {
                AccessibilityViewType.Button => GetClassName<Android.Widget.Button>(),
                AccessibilityViewType.Image => GetClassName<ImageView>(),
                AccessibilityViewType.Header => GetClassName<ImageView>(),
                _ => string.Empty
            };

            // The existing delegate is wrapped, not replaced, so behaviour MAUI had installed is
            // kept.
            ViewCompat.SetAccessibilityDelegate(nativeView, new CustomAccessibilityDelegate(className, ViewCompat.GetAccessibilityDelegate(nativeView), viewType == AccessibilityViewType.Header));

            if (viewType == AccessibilityViewType.Link)
            {
                SetHint(element, FeatureResources.VoiceOverLink);
            }

            SetCustomViewType(element, viewType);
        });

    /// <summary>
    /// Retrieves the canonical class name for a specified Java type.
    /// </summary>
    /// <typeparam name="T">The Java type (e.g., android.widget.Button, android.widget.ImageView).</typeparam>
    /// <returns>The canonical class name, or the fully qualified .NET type name if conversion fails.</returns>
    private static string GetClassName<T>() where T : Java.Lang.Object =>
        Class.FromType(typeof(T))?.CanonicalName ?? typeof(T).FullName!;

    /// <summary>
    /// Disables any clickable or focusable content hidden behind the background of a <see cref="Microsoft.Maui.Controls.View"/>,
    /// while preserving custom accessibility actions, like click, if assigned.
    /// </summary>
    /// <param name="content">The <see cref="Microsoft.Maui.Controls.View"/> whose background content should be disabled or restored.</param>
    /// <param name="disable"><c>true</c> to disable interaction with background content; <c>false</c> to restore default interaction.</param>
    /// <param name="inAccessibleTree">
    /// A value indicating whether the view should remain visible in the accessibility tree.
    /// Set to <c>true</c> for iOS to maintain accessibility compliance, or <c>false</c> on Android to prevent
    /// accessible overlapping elements.
    /// </param>
    public static void DisableBackgroundContent(this Microsoft.Maui.Controls.View content, bool disable, bool inAccessibleTree = true)
    {
        // Only ViewGroups are handled; a single-view or not-yet-rendered content is left
        // unchanged.
        if (content?.Handler?.PlatformView is ViewGroup androidViewGroup)
        {
            // Disabling hides the whole subtree from TalkBack; restoring uses Auto or No depending
            // on inAccessibleTree.
            androidViewGroup.ImportantForAccessibility = disable
                ? ImportantForAccessibility.NoHideDescendants
                : inAccessibleTree
                    ? ImportantForAccessibility.Auto
                    : ImportantForAccessibility.No;

            // Only a view that got a custom action keeps focus and clicks when restored; otherwise
            // both are off in either state.
            bool shouldRetainFocus = !disable && GetHasAndroidAction(content);

            // Focus is cleared before focusability is removed, so no hidden view keeps focus.
            androidViewGroup.ClearFocus();
            androidViewGroup.Focusable = shouldRetainFocus;
            androidViewGroup.Clickable = shouldRetainFocus;
            androidViewGroup.DescendantFocusability =
                disable ? DescendantFocusability.BlockDescendants : DescendantFocusability.AfterDescendants;
        }
    }

    /// <summary>
    /// Forces a native Android view to reacquire focus and triggers accessibility events for screen readers like TalkBack.
    /// </summary>
    /// <remarks>
    /// This method is useful when a view is added, removed to notify the accessibility system.
    /// </remarks>
    public static void SetAccessibilityFocus(this Microsoft.Maui.Controls.View element) =>
        element.WithPlatformView<View>(nativeView =>
        {
            // Posted so it runs after the current layout pass, when the view can take focus.
            nativeView.Post(() =>
            {
                nativeView.ClearFocus();
                nativeView.RequestFocus();
                nativeView.SendAccessibilityEvent(EventTypes.ViewFocused);
                nativeView.SendAccessibilityEvent(EventTypes.ViewAccessibilityFocused);
            });
        });

    /// <summary>
    /// Sets the click action for the specified <see cref="Element"/> when it is displayed in Android.
    /// </summary>
    public static void SetAndroidAction(this Element view, System.Action action) =>
        view.WithPlatformView<View>(nativeView =>
        {
            // Checked once when the platform view is available; if TalkBack is started later, the
            // click is not wired up until this is called again.
            var accessibilityManager = (AccessibilityManager)Android.App.Application.Context.GetSystemService(Context.AccessibilityService);

            if (accessibilityManager is { IsTouchExplorationEnabled: true, IsEnabled: true })
            {
                nativeView.Clickable = true;
                nativeView.Focusable = true;
                SetHasAndroidAction(view, true);

                // The stored handler is removed first, so repeated calls leave exactly one Click
                // handler.
                EventHandler? existingHandler = (EventHandler?)view.GetValue(ClickHandlerProperty);
                if (existingHandler != null)
                {
                    nativeView.Click -= existingHandler;
                }

                EventHandler? newClickHandler = (s, e) => action();

                nativeView.Click += newClickHandler;

                view.SetValue(ClickHandlerProperty, newClickHandler);
            }
        });

    /// <summary>
    /// Applies custom accessibility hints and descriptions based on the specified <see cref="AccessibilityViewType"/>.
    /// </summary>
    private static void SetCustomViewType(VisualElement element, AccessibilityViewType viewType)
    {
        // Button, Image, Header and Link are not in this list, so they get no hint here.
        switch (viewType)
        {
            case AccessibilityViewType.TextField:
                SetHint(element, FeatureResources.VoiceOverTextfield);
                break;
            case AccessibilityViewType.Error:
                SetHint(element, FeatureResources.VoiceOverErrormessage);
                break;
            case AccessibilityViewType.Date:
                SetHint(element, FeatureResources.VoiceOverDatefield);
                break;
            case AccessibilityViewType.Dropdown:
                SetHint(element, FeatureResources.VoiceOverDropdownbutton);
                break;
            case AccessibilityViewType.Time:
                SetHint(element, FeatureResources.VoiceOverTimefield);
                break;
            case AccessibilityViewType.Slider:
                SetHint(element, FeatureResources.VoiceOverSlider);
                break;
        }
    }

    /// <summary>
    /// Executes an action with the specified platform-native view once the corresponding platform renderer is initialized.
    /// </summary>
    /// <remarks>The <paramref name="action"/> is deferred until the platform view is available. This method
    /// ensures that custom native logic is executed safely after rendering.</remarks>
    /// <typeparam name="TNativeView">The type of the native platform view. Must be a class type.</typeparam>
    /// <param name="element">The Maui element whose platform view should be accessed.</param>
    /// <param name="action">The action to execute on the platform view once it is available.</param>
    private static void WithPlatformView<TNativeView>(this Element element, Action<TNativeView> action) where TNativeView : class
    {
        // Runs now if the handler already exists; otherwise waits for the next HandlerChanged.
        TNativeView nativeView = element.Handler?.PlatformView as TNativeView;
        if (nativeView != null)
        {
            action(nativeView);
        }
        else
        {
            element.HandlerChanged += OnHandlerChanged;
        }

        return;

        void OnHandlerChanged(object sender, EventArgs args)
        {
            // Unsubscribes at once so the action runs at most once, even if the handler changes
            // again.
            element.HandlerChanged -= OnHandlerChanged;

            TNativeView nativeView = element.Handler?.PlatformView as TNativeView;
            // If the first handler change leaves no view of the wanted type, such as on
            // disconnect, the action is dropped and not retried.
            if (nativeView != null)
            {
                action(nativeView);
            }
        }
    }

    /// <summary>
    /// Custom AccessibilityDelegate to allow manipulating the accessibility role (className) for TalkBack.
    /// </summary>
    private class CustomAccessibilityDelegate : AccessibilityDelegateCompatWrapper
    {
        private readonly string _className;
        private readonly bool _isHeader;

        public CustomAccessibilityDelegate(string className, AccessibilityDelegateCompat originalDelegate, bool isHeader = false) : base(originalDelegate)
        {
            _className = className;
            _isHeader = isHeader; // false by default
        }

        public override void OnInitializeAccessibilityNodeInfo(View? host, AccessibilityNodeInfoCompat? info)
        {
            base.OnInitializeAccessibilityNodeInfo(host, info);
            if (!string.IsNullOrEmpty(_className))
            {
                // An empty class name keeps the one reported by the wrapped delegate.
                info.ClassName = _className;
            }

            // Overwrites the heading flag on every call, so non-header roles clear any heading set
            // elsewhere.
            info.Heading = _isHeader;
            info.ImportantForAccessibility = true;
        }
    }
}
