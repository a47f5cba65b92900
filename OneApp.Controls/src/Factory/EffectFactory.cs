/*
 * Adds toolkit TouchBehavior press feedback to views: a general fade to half opacity, and an
 * iOS-only card effect that also shrinks slightly.
 */
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace OneApp.Controls.Factory
{
	public class EffectFactory
	{
		public static void SetButtonTouchEffect(VisualElement element)
		{
			element.Behaviors.Add(new TouchBehavior
			{
				DefaultAnimationDuration = 220,
				DefaultOpacity = 1,
				PressedOpacity = .5
			});
		}

		public static void SetIOSAppCardTouchEffect(VisualElement element)
		{
			// On any other platform the call does nothing, so no behavior is added.
			if (DeviceInfo.Platform == DevicePlatform.iOS)
			{
				element.Behaviors.Add(new TouchBehavior
				{
					DefaultAnimationDuration = 200,
					DefaultOpacity = 1,
					PressedOpacity = 0.7,
					DefaultScale = 1,
					PressedScale = 0.98
				});
			}
		}
	}
}
