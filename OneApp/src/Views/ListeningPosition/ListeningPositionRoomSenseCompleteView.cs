/*
 * Shows a checklist of four steps. Each step has its text in the left column, and the 26-wide
 * right column holds a looping in-progress animation that shares its cell with a hidden image.
 * Changing the bindable FakeUpdate to a value from 1 to 4 swaps that row's animation for its
 * image. The rows are independent of each other, so a row completes only when its own number is
 * set, and any other value changes nothing.
 */
using MPowerKit.Lottie;
using OneApp.Controls.Views.CollectionViews;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Localization;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Images;
using OneApp.Extensions;
using OneApp.Strings;
using OneApp.Styles;

namespace OneApp.Views.ListeningPosition;

public class ListeningPositionRoomSenseCompleteView : Grid
{
    /// <summary>
    /// Every status image starts hidden and uses the same local image; NextFake shows it when its
    /// step's number arrives.
    /// </summary>
    private readonly CustomImage _distanceImage = CreateImage();
    private readonly CustomImage _roleImage = CreateImage();
    private readonly CustomImage _gainImage = CreateImage();
    private readonly CustomImage _roomCompensationImage = CreateImage();

    /// <summary>
    /// Each animation loops from construction onward, and the matching image sits in the same grid
    /// cell, so hiding the animation reveals the finished state.
    /// </summary>
    private readonly AppAnimationView _distanceAnimation = CreateAnimation();
    private readonly AppAnimationView _roleAnimation = CreateAnimation();
    private readonly AppAnimationView _gainAnimation = CreateAnimation();
    private readonly AppAnimationView _roomCompensationAnimation = CreateAnimation();

    /// <summary>
    /// The MAUI propertyChanged callback fires only when the new value differs from the old one, so
    /// assigning the same step twice does not call NextFake again, and the default 0 triggers
    /// nothing.
    /// </summary>
    public static readonly BindableProperty FakeUpdateProperty = BindableProperty.Create(
        nameof(FakeUpdate),
        typeof(int),
        typeof(ListeningPositionRoomSenseCompleteView),
        defaultValue: 0,
        BindingMode.OneWay,
        propertyChanged: OnFakeUpdateChanged);

    public ListeningPositionRoomSenseCompleteView()
    {
        SetupView();
    }

    public int FakeUpdate
    {
        get => (int)GetValue(FakeUpdateProperty);
        set => SetValue(FakeUpdateProperty, value);
    }

    private static void OnFakeUpdateChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is ListeningPositionRoomSenseCompleteView view)
        {
            view.NextFake();
        }
    }

    private static CustomImage CreateImage()
    {
        return new CustomImage
        {
            LocalImage = ImageType.JalnoRoEssenceBoldBlackSoundgarden,
            IsVisible = false
        };
    }

    private static AppAnimationView CreateAnimation()
    {
        var animation = new AppAnimationView
        {
            AnimationType = LottieAnimationTypes.InProgress,
        };

        // Playback starts here, before the view is in any layout; NextFake later only hides the
        // animation and never stops it.
        animation.RepeatMode = RepeatMode.Infinite;
        animation.Play();

        return animation;
    }

    private void NextFake()
    {
        // Only the current value is acted on: going from 1 straight to 3 completes rows 1 and 3
        // but leaves row 2 animating, while 0, negative numbers and values above 4 change nothing.
        switch (FakeUpdate)
        {
            case 1:
                _distanceAnimation.IsVisible = false;
                _distanceImage.IsVisible = true;
                break;
            case 2:
                _roleAnimation.IsVisible = false;
                _roleImage.IsVisible = true;
                break;
            case 3:
                _gainAnimation.IsVisible = false;
                _gainImage.IsVisible = true;
                break;
            case 4:
                _roomCompensationAnimation.IsVisible = false;
                _roomCompensationImage.IsVisible = true;
                break;
        }
    }

    private void SetupView()
    {
        RowSpacing = 48;
        Margin = new Thickness(16);

        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = 26 },
        };

        // The two star rows split the leftover height evenly, which centres the four 32-high step
        // rows vertically; with RowSpacing 48 the fixed block needs 4×32 + 5×48 = 368 before the
        // star rows get any height.
        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = GridLength.Star },
            new RowDefinition { Height = 32 },
            new RowDefinition { Height = 32 },
            new RowDefinition { Height = 32 },
            new RowDefinition { Height = 32 },
            new RowDefinition { Height = GridLength.Star },
        };

        // Setup text
        var distanceText = new B12Label { Text = FeatureResources.AutomaticRoleAssignmentExplainerDistance };
        this.Add(distanceText, column: 0, row: 1);

        var roleText = new B12Label { Text = FeatureResources.AutomaticRoleAssignmentExplainerRoles };
        this.Add(roleText, column: 0, row: 2);

        var gainText = new B12Label { Text = FeatureResources.AutomaticRoleAssignmentExplainerDbLevel };
        this.Add(gainText, column: 0, row: 3);

        var roomCompensationText = new B12Label { Text = FeatureResources.AutomaticRoleAssignmentExplainerRoomCompensation };
        this.Add(roomCompensationText, column: 0, row: 4);

        // Setup images
        this.Add(_distanceImage, 1, 1);
        this.Add(_roleImage, 1, 2);
        this.Add(_gainImage, 1, 3);
        this.Add(_roomCompensationImage, 1, 4);

        // Setup animations
        this.Add(_distanceAnimation, 1, 1);
        this.Add(_roleAnimation, 1, 2);
        this.Add(_gainAnimation, 1, 3);
        this.Add(_roomCompensationAnimation, 1, 4);
    }
}
