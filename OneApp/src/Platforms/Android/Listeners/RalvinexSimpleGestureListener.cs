/*
 * Turns fling gestures into swipe commands. OnFling passes the start and end events to
 * CheckForSwipe, which picks the axis with the larger movement. The matching horizontal or
 * vertical check then runs one of four optional ICommands, but only when both distance and speed
 * exceed 100.
 */
using Android.Views;
using OneApp.Utilities.Extensions;
using System.Windows.Input;

namespace OneApp.Platforms.Android.Listeners;

public class RalvinexSimpleGestureListener : GestureDetector.SimpleOnGestureListener
{
	private const double SwipeThreshold = 100;
	private const double SwipeVelocityThreshold = 100;

	private MotionEvent _latestDownMotionEvent;

	public override bool OnDown(MotionEvent motionEvent)
	{
		_latestDownMotionEvent = motionEvent;
		return base.OnDown(motionEvent);
	}

	public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
	{
		// Android can report a fling without its start event, and then there is no distance to
		// measure, so the fling is reported as unhandled.
		if (e1 == null)
			return false;

		if (_latestDownMotionEvent == null)
			_latestDownMotionEvent = e1;

		CheckForSwipe(e1, e2, velocityX, velocityY);

		return base.OnFling(e1, e2, velocityX, velocityY);
	}

	public ICommand SwipeLeftCommand { get; set; }
	public ICommand SwipeRightCommand { get; set; }
	public ICommand SwipeUpCommand { get; set; }
	public ICommand SwipeDownCommand { get; set; }

	private void CheckForSwipe(MotionEvent motionEvent1, MotionEvent motionEvent2, float velocityX, float velocityY)
	{
		if (motionEvent1 == null)
			return;

		var diffY = motionEvent2.GetY() - motionEvent1.GetY();
		var diffX = motionEvent2.GetX() - motionEvent1.GetX();

		// For example, diffX -150 and diffY 40 counts as horizontal because 150 > 40, while equal
		// magnitudes go to the vertical check.
		if (Math.Abs(diffX) > Math.Abs(diffY))
		{
			ExecuteHorizontalSwipeIfAcceptable(diffX, velocityX);
			return;
		}

		ExecuteVerticalSwipeIfAcceptable(diffY, velocityY);
	}

	private void ExecuteHorizontalSwipeIfAcceptable(float diffX, float velocityX)
	{
		// Both limits are strict, so a move of exactly 100 or a speed of exactly 100 does nothing.
		// For example, diffX -150 with velocityX -800 passes both checks and runs
		// SwipeLeftCommand.
		if (Math.Abs(diffX) <= SwipeThreshold || Math.Abs(velocityX) <= SwipeVelocityThreshold)
			return;

		if (diffX > 0)
		{
			// A command that was never assigned is skipped by the null-conditional call.
			SwipeRightCommand?.TryExecute();
		}
		else
		{
			SwipeLeftCommand?.TryExecute();
		}
	}

	private void ExecuteVerticalSwipeIfAcceptable(float diffY, float velocityY)
	{
		// Uses the same strict limits as the horizontal case, applied to diffY and velocityY.
		if (Math.Abs(diffY) <= SwipeThreshold || Math.Abs(velocityY) <= SwipeVelocityThreshold)
			return;

		// diffY above zero is downward finger movement.
		if (diffY > 0)
		{
			SwipeDownCommand?.TryExecute();
		}
		else
		{
			SwipeUpCommand?.TryExecute();
		}
	}
}
