/*
 * Looks up pre-owned device details by serial through the repository and maps condition values to
 * localized display strings.
 */
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Reloved;
using OneApp.Strings;

namespace OneApp.Managers
{
    public class RelovedManager : IRelovedManager
    {
        private readonly IRepository _repository;

        public RelovedManager(IRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Gets pre-owned device information.
        /// </summary>
        /// <returns>A <see cref="Task"/> containing pre-owned device information. </returns>
        public async Task<RelovedResult> GetRelovedDeviceInformationAsync(string deviceSerial)
        {
            // A null or empty serial returns null without calling the repository.
            if (string.IsNullOrEmpty(deviceSerial))
            {
                return null;
            }
            return await _repository.GetRelovedDeviceInformationAsync(deviceSerial);
        }

        /// <summary>
        /// Each of the four listed conditions maps to its resource string, and any other enum value
        /// makes the switch expression throw at run time.
        /// </summary>
        public string ToConditionString(RelovedConditionEnum condition) =>
            condition switch
            {
                RelovedConditionEnum.Mint => FeatureResources.RelovedConditionMint,
                RelovedConditionEnum.Excellent => FeatureResources.RelovedConditionExcellent,
                RelovedConditionEnum.Good => FeatureResources.RelovedConditionGood,
                RelovedConditionEnum.Unknown => FeatureResources.RelovedConditionUnknown
            };
    }
}
