/*
 * Builds one row of a disc list as a grid holding a disc image, the disc name, a hidden track line
 * and a hidden playing animation. Tapping the row runs the binding context's ParentCommand,
 * passing the bound item itself as the parameter. The row's IsSelected is bound to the item's
 * IsActive. When it turns true, the whole row pulses for about four and a half seconds; if it is
 * still selected afterwards, the track line and animation fade in and the name moves to the top
 * row. When it turns false, they fade out and the name is centred across both rows again.
 */
using OneApp.Controls.Views.Custom;

namespace OneApp.Views.CDChanger;
using OneApp.Styles;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using MPowerKit.Lottie;

using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Images;

public class CDChangerItemCell : Grid
{
    private B22Label _trackId;
    private H3Label _cdId;
    private AppAnimationView _playingAnimation;


	public CDChangerItemCell()
	{
        _trackId = new();
        _cdId = new();
        _playingAnimation = new();


        ColumnDefinitions = new ColumnDefinitionCollection()
        {
             new ColumnDefinition()
             {
                Width = GridLength.Auto
             },
            new ColumnDefinition()
             {
                Width = GridLength.Star
             },
            new ColumnDefinition()
             {
                Width = GridLength.Auto
             }

        };

        RowDefinitions = new RowDefinitionCollection()
        {
             new RowDefinition()
             {
               Height = GridLength.Star
             },
              new RowDefinition()
             {
               Height = GridLength.Star
             }
        };

        Margin = new Thickness(8, 4);
        Padding = new Thickness(8, 0, 8, 0);
        HeightRequest = 88;
        ColumnSpacing = 16;
        // Added first, so it sits behind every later child; the left, right, top and bottom
        // arguments 0, 3, 0, 2 make it cover all three columns and both rows.
        Frame selectionFrame = new Frame
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            BackgroundColor = RalvinexColors.SelectedBlack,
            CornerRadius = 12,
            HasShadow = false
        };

        this.Add(selectionFrame, 0, 3, 0, 2);


        TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ParentCommand");
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        GestureRecognizers.Add(tapGestureRecognizer);



        // Placed in column 0 and spans both rows, so it stays centred whether or not the row is
        // selected.
        CustomImage image = new CustomImage()
        {
                LocalImage = ImageType.CdChangerDisc,
                WidthRequest = 72,
                HeightRequest = 72,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(8, 0)
        };


        this.Add(image, 0, 0);
        Grid.SetRowSpan(image, 2);

        _cdId.TextColor = RalvinexColors.RalvinexWhite;
        _cdId.SetBinding(Label.TextProperty, "Name");
        _cdId.VerticalOptions = LayoutOptions.Center;

        Grid.SetRow(_cdId, 0);
        Grid.SetRowSpan(_cdId, 2);
        Grid.SetColumn(_cdId, 1);
        Add(_cdId);


        _trackId.TextColor = RalvinexColors.MetaGrey;
        _trackId.VerticalOptions = LayoutOptions.Start;
        // Starts invisible; only OnDiscSelected fades it in, and only once the row is selected.
        _trackId.Opacity = 0;
        _trackId.SetBinding(Label.TextProperty, "TrackId");

        this.Add(_trackId, 1, 1);


        _playingAnimation.AnimationType = LottieAnimationTypes.CDPlaying;

        _playingAnimation.WidthRequest = 32;
        _playingAnimation.HeightRequest = 32;
        _playingAnimation.Margin = new Thickness(0, 0, 16, 0);
        _playingAnimation.RepeatMode = RepeatMode.Infinite;
        // Hidden like the track line until selection; it loops forever once shown, so opacity
        // alone controls whether it is seen.
        _playingAnimation.Opacity = 0;

        this.Add(_playingAnimation, 2, 0);
        Grid.SetRowSpan(_playingAnimation, 2);

        this.SetBinding(IsSelectedProperty, "IsActive");
    }



    public static readonly BindableProperty IsSelectedProperty =
       BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(CDChangerItemCell), null, BindingMode.OneWay, propertyChanged: OnDiscSelected);



    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    /// <summary>
    /// The property setter does not wait for this async void handler, so a deselect can arrive
    /// while a pulse is still running. The check after the pulse keeps a stale select from
    /// revealing the track line and animation over a newer false value.
    /// </summary>
    private static async void OnDiscSelected(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is CDChangerItemCell cdCell)
        {
            if (newValue is bool isSelected && isSelected)
            {
                await StartPulseAnimation(cdCell);
                if (!(cdCell.GetValue(IsSelectedProperty) is bool stillSelected && stillSelected))
                {
                    return;
                }
            }

            Task aniTrackIdTask = cdCell._trackId.FadeTo((newValue is bool value && value) ? 1 : 0, 500);
            Task aniPlayingTask = cdCell._playingAnimation.FadeTo((newValue is bool value2 && value2) ? 1 : 0, 500);



            // When selected, the name takes only row 0 and sits at its bottom, leaving row 1 for
            // the track line; when deselected, it spans both rows and is centred.
            Grid.SetRowSpan(cdCell._cdId, newValue is bool value3 && value3 ? 1 : 2);
            cdCell._cdId.VerticalOptions = newValue is bool value4 && value4 ? LayoutOptions.End : LayoutOptions.Center;
            await Task.WhenAll(aniTrackIdTask, aniPlayingTask);
        }
    }

    /// <summary>
    /// Alternates the cell's opacity every 500 ms until 4000 ms are used up: 4000/500 gives 8
    /// fades, going 0, 1, 0, 1 and ending on 1, followed by one more fade to 1, about 4.5 s in all.
    /// </summary>
    private static async Task StartPulseAnimation(CDChangerItemCell cdCell)
    {
        bool isFadingOut = false;
        int totalTime = 4000; // total time
        int interval = 500;

        await Task.Run(async () =>
        {
            while (totalTime > 0)
            {
                await cdCell.FadeTo(isFadingOut ? 1 : 0, (uint)interval);
                isFadingOut = !isFadingOut;
                totalTime -= interval;
            }
            await cdCell.FadeTo(1, (uint)interval);
        });


    }
}
