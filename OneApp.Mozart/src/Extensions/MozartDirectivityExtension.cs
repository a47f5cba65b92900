/*
 * Maps directivity between the Mozart values and the core DirectivityState in both directions, and
 * renders a Mozart value as text by going through DirectivityState.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Mozart.Models.Configurations;

namespace OneApp.Mozart.Extensions;

internal static class MozartDirectivityExtension
{
    /// <summary>
    /// Text comes from DirectivityState.ToText, so an unmapped Mozart value is rendered as the text
    /// for NoValue.
    /// </summary>
    public static string ToText(this MozartDirectivityValue value)
        => value.ToDirectivityState().ToText();

    /// <summary>
    /// Any Mozart value without an arm becomes DirectivityState.NoValue rather than throwing.
    /// </summary>
    public static DirectivityState ToDirectivityState(this MozartDirectivityValue value) =>
        value switch
        {
            MozartDirectivityValue.Front => DirectivityState.Front,
            MozartDirectivityValue.Left => DirectivityState.Left,
            MozartDirectivityValue.Right => DirectivityState.Right,
            MozartDirectivityValue.Omni => DirectivityState.Omni,
            MozartDirectivityValue.Narrow => DirectivityState.Narrow,
            MozartDirectivityValue.Wide => DirectivityState.Wide,
            MozartDirectivityValue.Standalone => DirectivityState.Standalone,
            _ => DirectivityState.NoValue
        };

    /// <summary>
    /// The fallback here is Front, not an error, so the two mappings are not symmetric. NoValue
    /// converts to Front, and Front converts back to Front, never to NoValue.
    /// </summary>
    public static MozartDirectivityValue ToMozartDirectivity(this DirectivityState directivity) =>
        directivity switch
        {
            DirectivityState.Front => MozartDirectivityValue.Front,
            DirectivityState.Left => MozartDirectivityValue.Left,
            DirectivityState.Right => MozartDirectivityValue.Right,
            DirectivityState.Omni => MozartDirectivityValue.Omni,
            DirectivityState.Narrow => MozartDirectivityValue.Narrow,
            DirectivityState.Wide => MozartDirectivityValue.Wide,
            DirectivityState.Standalone => MozartDirectivityValue.Standalone,
            _ => MozartDirectivityValue.Front
        };
}
