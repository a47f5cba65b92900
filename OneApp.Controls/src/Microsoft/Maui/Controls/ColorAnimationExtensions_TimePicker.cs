using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Core.Extensions;

using Microsoft.Maui.Controls;

#nullable enable
namespace Microsoft.Maui.Controls
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("CommunityToolkit.Maui.SourceGenerators.Generators.TextColorToGenerator", "1.0.0.0")]
    internal static class ColorAnimationExtensions_TimePicker
    {
        public static Task<bool> TextColorTo(this global::Microsoft.Maui.Controls.TimePicker element, global::Microsoft.Maui.Graphics.Color color, uint rate = 16u, uint length = 250u, global::Microsoft.Maui.Easing? easing = null, CancellationToken token = default)
        {
            token.ThrowIfCancellationRequested();
            ArgumentNullException.ThrowIfNull(element);
            ArgumentNullException.ThrowIfNull(color);
            if (element is not global::Microsoft.Maui.Controls.TimePicker entry)
            {
                throw new ArgumentException("Element must implement ITextStyle", nameof(element));
            }

            entry.TextColor ??= Colors.Transparent;

            var animationCompletionSource = new TaskCompletionSource<bool>();

            try
            {
                var parentAnimation = new Animation();

                parentAnimation.Add(0, 1, ColorToRedAnimation(element, color.Red));
                parentAnimation.Add(0, 1, ColorToGreenAnimation(element, color.Green));
                parentAnimation.Add(0, 1, ColorToBlueAnimation(element, color.Blue));
                parentAnimation.Add(0, 1, ColorToAlphaAnimation(element, color.Alpha));

                parentAnimation.Commit(element, "TextColorTo", rate, length, easing, (_, _) =>
                {
                    animationCompletionSource.SetResult(true);
                },
                static () => false);
            }
            catch (ArgumentException exc)
            {
                Trace.WriteLine($"{exc.GetType().Name} thrown in {typeof(ColorAnimationExtensions_TimePicker).FullName}: {exc.Message}");
                animationCompletionSource.SetResult(false);
            }

            return animationCompletionSource.Task.WaitAsync(token);
        }

       internal static Animation ColorToRedAnimation(global::Microsoft.Maui.Controls.TimePicker element, float targetRed)
        {
            return new Animation(v => element.TextColor = element.TextColor.WithRed(v), element.TextColor.Red, targetRed);
        }

       internal static Animation ColorToGreenAnimation(global::Microsoft.Maui.Controls.TimePicker element, float targetGreen)
        {
            return new Animation(v => element.TextColor = element.TextColor.WithGreen(v), element.TextColor.Green, targetGreen);
        }

       internal static Animation ColorToBlueAnimation(global::Microsoft.Maui.Controls.TimePicker element, float targetBlue)
        {
            return new Animation(v => element.TextColor = element.TextColor.WithBlue(v), element.TextColor.Blue, targetBlue);
        }

       internal static Animation ColorToAlphaAnimation(global::Microsoft.Maui.Controls.TimePicker element, float targetAlpha)
        {
            return new Animation(v => element.TextColor = element.TextColor.WithAlpha((float)v), element.TextColor.Alpha, targetAlpha);
        }
    }
}
#nullable restore
