/*
 * Immutable snapshot raised on StatusChanged. It carries the total and sent package counts,
 * whether the update finished, and the failure if one occurred (null otherwise).
 */
using OneApp.Utilities.Exceptions;

namespace OneApp.SharedPortableAudio.Extensions.FOTA
{
    public class FotaStatus
    {
        public FotaStatus(int totalPackages, int sentPackages, bool complete, OneApp.Utilities.Exceptions.FotaException fotaException = null)
        {
            TotalPackages = totalPackages;
            SentPackages = sentPackages;
            Complete = complete;
            FotaException = fotaException;
        }

        public int TotalPackages { get; }

        public int SentPackages { get; }

        public bool Complete { get; }

        public OneApp.Utilities.Exceptions.FotaException FotaException { get; }
    }
}
