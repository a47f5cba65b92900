/*
 * Contract for submitting a punch, which returns a string result, and for fetching labor level
 * data for punches.
 */
using System.Threading.Tasks;
using OneApp.Models;

namespace OneApp.Interfaces.Repository
{
    public interface IPunchRepository
    {
        Task<string> AddPunch(PunchRequestModel punchRequestModel);
        Task<LaborLevelResponseModel> GetPunchLaborLevelData();
    }
}
