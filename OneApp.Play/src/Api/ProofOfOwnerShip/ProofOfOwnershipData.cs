/*
 * Counts as authenticated only when it is configured and has a nonzero code. The user-code check
 * also requires an exact match.
 */
namespace OneApp.Play.Api.ProofOfOwnerShip;

public class ProofOfOwnershipData
{
    public bool IsConfigured { get; set; }

    public ushort OwnershipCode { get; set; }

    public bool IsAuthenticated => IsConfigured && OwnershipCode > 0;

    public bool IsAuthenticatedWithUserCode(int userCode) => IsAuthenticated && OwnershipCode == userCode;
}
