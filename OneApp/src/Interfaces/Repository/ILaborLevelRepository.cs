/*
 * Contract that fetches employee labor level details for a labor level and its selected detail
 * IDs.
 */
using OneApp.Models;
using System.Threading.Tasks;

namespace OneApp.Interfaces.Repository
{
    public interface ILaborLevelRepository
    {
        Task<EmployeeLaborLevelResponseModel> GetEmployeeLaborLevelDetails(EmployeeLaborLevelRequestModel employeeLaborLevelRequestModel);
    }
}
