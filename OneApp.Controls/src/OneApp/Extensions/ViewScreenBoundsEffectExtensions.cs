/*
 * Reads a view's on-screen rectangle through its first attached ViewScreenBoundsEffect, returning
 * null when the element is null, has no such effect, or the effect has no callback set.
 */
using Microsoft.Maui.Primitives;
using OneApp.Controls.Effects;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("OneApp.ProductSelect.UITests")]
[assembly: InternalsVisibleTo("OneApp.Common.UITests")]

namespace OneApp.Extensions;

public static class ViewScreenBoundsEffectExtensions
{
	public static Rect? GetScreenBoundsFromEffect(this VisualElement visualElement)
	{
		ViewScreenBoundsEffect? viewScreenBoundsEffect = visualElement?.Effects.FirstOrDefault(x => x is ViewScreenBoundsEffect) as ViewScreenBoundsEffect;
		return viewScreenBoundsEffect?.GetScreenBoundsOnNativeCallbackAsDp?.Invoke();
	}
}
