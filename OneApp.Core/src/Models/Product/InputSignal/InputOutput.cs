/*
 * Output side of an input signal: channel allocation text and optional channel processing.
 */
namespace OneApp.Core.Models.Product.InputSignal;
public class InputOutput
{
    public string ChannelAllocation { get; set; }

    public InputChannelProcessing? ChannelProcessing { get; set; }
}
