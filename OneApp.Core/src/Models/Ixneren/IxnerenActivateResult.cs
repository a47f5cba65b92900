/*
 * Activation outcome for one serial number; the failure reason is read and written as its enum
 * name and stays null when absent.
 */
using System.Text.Json.Serialization;
using OneApp.Core.Enums.Ixneren;

namespace OneApp.Core.Models.Ixneren;

public class IxnerenActivateResult
{
    public string SerialNumber { get; set; }

    public bool IsActivated { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public IxnerenActivationFailureReason? ActivationFailureReason { get; set; }

    public bool IsPending { get; set; }
}
