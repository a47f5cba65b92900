/*
 * Fetches the labor level detail choices for one labor level, given the detail IDs already picked,
 * and rethrows repository API failures as UserException with a message from the base class.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using OneApp.Interfaces.Repository;
using OneApp.Models;
using OneApp.RestService;
using OneApp.Common;

namespace OneApp.Services
{
    public class LaborLevelService : BaseService
    {
        private readonly ILaborLevelRepository laborLevelRepository;
        public LaborLevelService(ILaborLevelRepository laborLevelRepository)
        {
            this.laborLevelRepository = laborLevelRepository;
        }

        public async Task<List<EmployeeLaborLevelDetail>> GetEmployeeLaborLevelDetails(int llID, List<int> previousLLDetailIDs)
        {
            // The previously selected IDs are sent as given, null or empty included; only the
            // response's EmployeeLaborLevelDetails list is returned.
            EmployeeLaborLevelRequestModel requestType = new EmployeeLaborLevelRequestModel() { LLID = llID, SelectedLLDetailIDs = previousLLDetailIDs };
            try
            {
                var result = await laborLevelRepository.GetEmployeeLaborLevelDetails(requestType);
                return result.EmployeeLaborLevelDetails;
            }
            catch (APIException exception)
            {
                throw new UserException(GetExceptionMessage(exception));
            }
        }
    }
}
