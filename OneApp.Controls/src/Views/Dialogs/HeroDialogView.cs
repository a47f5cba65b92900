using CommunityToolkit.Maui.Views;
using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;
using OneApp.Styles;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.Dialogs;

/// <summary>
/// Dialog card led by one piece of media: a looping muted video, an animation, a font icon or a
/// product picture, the first the view model has in that order. Under it come the centred headline
/// and description, then the buttons; a button whose view model has no text is hidden.
/// </summary>
public class HeroDialogView : DialogBaseView
{
    private const double MediaHeight = 160;

    private readonly VerticalStackLayout _stack = new() { Spacing = 0, Padding = SharedDimens.Spacing16 };

    public HeroDialogView()
    {
        Padding = 0;
        Shadow = new Shadow { Radius = 12.0f, Opacity = 0.07f };
        StrokeThickness = 0;
        StrokeShape = new RoundRectangle { CornerRadius = 16 };
        Margin = SharedDimens.Spacing16;
        BackgroundColor = RalvinexColors.RalvinexWhite;
        Content = _stack;
    }

    public void AttachViewModel(HeroDialogViewModel viewModel)
    {
        BindingContext = viewModel;
        ControlBaseBinder.SetupControlBaseBindings(this);

        _stack.Children.Clear();
        if (CreateMedia(viewModel) is { } media)
        {
            _stack.Children.Add(media);
        }

        var headline = new H3Label { HorizontalTextAlignment = TextAlignment.Center, MaxLines = 0, Margin = new Thickness(0, 16, 0, 0) };
        headline.SetBinding(Label.TextProperty, nameof(HeroDialogViewModel.Headline));
        _stack.Children.Add(headline);

        var description = new B21Label { HorizontalTextAlignment = TextAlignment.Center, MaxLines = 0, Padding = new Thickness(0, 8, 0, 0) };
        description.SetBinding(Label.TextProperty, nameof(HeroDialogViewModel.Description));
        _stack.Children.Add(description);

        var buttons = new VerticalStackLayout { Spacing = 8, Padding = new Thickness(0, 24, 0, 0) };
        AddButton(buttons, new HeroButton(), viewModel.HeroButtonViewModel);
        AddButton(buttons, new PrimaryButton(), viewModel.PrimaryButtonViewModel);
        AddButton(buttons, new SmallPrimaryButton(), viewModel.SmallPrimaryButtonViewModel);
        AddButton(buttons, new SecondaryButton(), viewModel.SecondaryButtonViewModel);
        AddButton(buttons, new SmallSecondaryButton(), viewModel.SmallSecondaryButtonViewModel);
        _stack.Children.Add(buttons);
    }

    private static void AddButton(Layout layout, ButtonBase button, ViewModels.Buttons.ButtonViewModel viewModel)
    {
        button.AttachViewModel(viewModel);
        layout.Children.Add(button);
    }

    private static View? CreateMedia(HeroDialogViewModel viewModel)
    {
        if (!string.IsNullOrEmpty(viewModel.VideoSource))
        {
            return new MediaElement
            {
                HeightRequest = MediaHeight,
                ShouldShowPlaybackControls = false,
                Volume = 0,
                ShouldLoopPlayback = true,
                ShouldAutoPlay = true,
                Aspect = Aspect.AspectFit,
                Source = viewModel.VideoSource,
            };
        }

        if (viewModel.Animation is { } animation)
        {
            return new AppAnimationView { AnimationType = animation, HeightRequest = MediaHeight };
        }

        if (viewModel.FontIcon is { } fontIcon && fontIcon != FontImageEnum.None)
        {
            return new CustomImage { FontImage = fontIcon, FontImageSize = 64, HeightRequest = 64 };
        }

        if (viewModel.ProductType != null)
        {
            return new CustomImage
            {
                ProductImage = viewModel.ProductImageType,
                ProductType = viewModel.ProductType,
                HeightRequest = MediaHeight,
                Aspect = Aspect.AspectFit,
            };
        }

        return null;
    }
}
