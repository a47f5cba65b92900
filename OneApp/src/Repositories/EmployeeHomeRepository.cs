/*
 * Fetches employee home data with a GET through the shared RestClient and returns the unwrapped
 * payload. The GET waits for authorization, and failures arrive as exceptions from RestClient.
 */
using OneApp.Interfaces.Repository;
using OneApp.Models;
using OneApp.RestService;
using System.Threading.Tasks;

namespace OneApp.Repositories
{
  public class EmployeeHomeRepository : IEmployeeHomeRepository
  {
    readonly RestClient restClient;
    const string GET_EMPLOYEE_HOME_DATA_URL = "EmployeeHome/GetEmployeeHomeData";

    public EmployeeHomeRepository(RestClient client)
    {
      restClient = client;
    }

    public async Task<EmployeeHomeResponseModel> GetEmployeeHomeDataAsync()
    {
      var result = await restClient.GetAsync<EmployeeHomeResponseModel>(GET_EMPLOYEE_HOME_DATA_URL);
      return result.Data;
    }
  }
}
