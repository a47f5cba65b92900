using OneApp.Core.Enums.Ixneren;

namespace OneApp.Cloud.DTO.Ixneren;

/// <summary>
/// The outcome of an extended-warranty activation.
/// </summary>
internal class IxnerenActivateResultDto
{
    public string SerialNumber { get; set; }

    public bool IsActivated { get; set; }

    public bool IsPending { get; set; }

    public IxnerenActivationFailureReason? ActivationFailureReason { get; set; }
}
