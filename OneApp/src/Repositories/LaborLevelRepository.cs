using OneApp.Interfaces.Repository;
using OneApp.Models;
using OneApp.RestService;
using System.Threading.Tasks;

namespace OneApp.Repositories
{
  /// <summary>
  /// Labor label repository
  /// </summary>
  public class LaborLevelRepository : ILaborLevelRepository
  {
    /// <summary>
    /// Posts the request model rather than using a GET, so the filter travels in the JSON body.
    /// </summary>
    readonly RestClient restClient;
    const string GETEMPLOYEELABORLEVELDETAILS_URL = "LaborLevel/GetEmployeeLaborLevelDetails";

    public LaborLevelRepository(RestClient restClient)
    {
      this.restClient = restClient;
    }

    /// <summary>
    /// Get employee labor level details
    /// </summary>
    /// <param name="employeeLaborLevelRequestModel"></param>
    /// <returns><see cref="EmployeeLaborLevelResponseModel"/>. Employee labor level details</returns>
    public async Task<EmployeeLaborLevelResponseModel> GetEmployeeLaborLevelDetails(EmployeeLaborLevelRequestModel employeeLaborLevelRequestModel)
    {
      // Goes through the normal request path, so it waits for authorization and joins in token
      // renewal on 401.
      var result = await restClient.PostAsync<EmployeeLaborLevelResponseModel>(GETEMPLOYEELABORLEVELDETAILS_URL, employeeLaborLevelRequestModel);
      return result.Data;
    }
  }
}
