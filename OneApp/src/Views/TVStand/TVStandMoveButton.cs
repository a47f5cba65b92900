/*
 * A round, 88-point button that drives a movement while it is held. Touch down runs MoveCommand
 * and starts a 500 ms timer. Touch up, or disabling the button, runs StopCommand and stops the
 * timer. If the press is still held when the timer fires, ContinousMoveCommand runs once. The
 * touch and timer handlers are attached only by Init and removed by Dispose, so the button reacts
 * only after Init has been called.
 */
using OneApp.Controls.Effects;
using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.Images;
using OneApp.Styles;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using System.Timers;
using System.Windows.Input;

namespace OneApp.Views.TVStand;

public class TVStandMoveButton : Border
{
    private CustomImage _image;
    private TouchUpDownEffect _touchEffect;
    private System.Timers.Timer _continousMoveTimer;
    private bool _isMoving;

    public TVStandMoveButton(ImageType imageType)
    {
        _image = new CustomImage();
        _touchEffect = new TouchUpDownEffect();
        // Fires at most once per press, because the elapsed handler stops the timer before running
        // the continuous command.
        _continousMoveTimer = new System.Timers.Timer(500);

        StrokeShape = new RoundRectangle()
        {
            CornerRadius = 44
        };


        WidthRequest = 88;
        HeightRequest = 88;
        BackgroundColor = RalvinexColors.ActionGrey;

        _image.LocalImage = imageType;
        _image.VerticalOptions = LayoutOptions.Center;
        _image.HorizontalOptions = LayoutOptions.Center;

        Content = _image;
        Effects.Add(_touchEffect);
        VerticalOptions = LayoutOptions.Start;
        HorizontalOptions = LayoutOptions.Start;
    }

    public ICommand MoveCommand { get; set; }

    public ICommand StopCommand { get; set; }

    public ICommand ContinousMoveCommand { get; set; }

    public void Init()
    {
        _touchEffect.TouchAction += TouchEffect_TouchAction;
        _continousMoveTimer.Elapsed += OnLeftMoveTimerElapsed;
    }

    public void Dispose()
    {
        _touchEffect.TouchAction -= TouchEffect_TouchAction;
        _continousMoveTimer.Elapsed -= OnLeftMoveTimerElapsed;
    }

    protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]
        string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(IsEnabled))
        {
            // A disabled button is dimmed to 30 percent opacity.
            Opacity = IsEnabled ? 1 : 0.3;

            // Touch events are ignored while the button is disabled, so a touch-up would never
            // arrive. Stopping here ends the press so the movement does not continue.
            if(_isMoving && !IsEnabled)
            {
                Stop();
            }
        }
    }

    private void TouchEffect_TouchAction(object sender, TouchUpDownEventArgs args)
    {
        if (!IsEnabled)
        {
            return;
        }

        switch (args.ActionType)
        {
            case TouchUpDownActionType.Down:
                Start();
                break;
            case TouchUpDownActionType.Up:
                Stop();
                break;
        }
    }

    private void Start()
    {
        HapticFeedback.Perform(HapticFeedbackType.Click);
        BackgroundColor = RalvinexColors.HighlightGrey;
        MoveCommand?.Execute(null);
        _continousMoveTimer.Start();
        _isMoving = true;
    }

    private void Stop()
    {
        StopCommand?.Execute(null);
        BackgroundColor = RalvinexColors.ActionGrey;
        _continousMoveTimer.Stop();
        _isMoving = false;
    }

    /// <summary>
    /// System.Timers raises Elapsed on a thread pool thread, so ContinousMoveCommand runs off the
    /// UI thread.
    /// </summary>
    private void OnLeftMoveTimerElapsed(object sender, ElapsedEventArgs e)
    {
        _continousMoveTimer.Stop();
        ContinousMoveCommand?.Execute(null);
    }
}
