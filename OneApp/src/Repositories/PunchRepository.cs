/*
 * Sends punches and fetches punch labor-level data through RestClient. Neither is an auth request,
 * so both wait until the client is authorized.
 */
using System;
using System.Threading.Tasks;
using OneApp.Interfaces.Repository;
using OneApp.Models;
using OneApp.RestService;

namespace OneApp.Repositories
{
  public class PunchRepository : IPunchRepository
  {
    readonly RestClient restClient;
    const string PUNCH_URL = "EmployeeHome/AddEmployeePunch";
    const string PunchLaborLevelData_URL = "LaborLevel/GetPunchLLPromptDetails";

    public PunchRepository(RestClient restClient)
    {
      this.restClient = restClient;
    }

    public async Task<string> AddPunch(PunchRequestModel punchModel)
    {
      // The response payload is ignored; only the server's SuccessMessage goes back, and failures
      // surface as exceptions from RestClient.
      var result = await restClient.PostAsync<object>(PUNCH_URL, punchModel);
      return result.SuccessMessage;
    }

    public async Task<LaborLevelResponseModel> GetPunchLaborLevelData()
    {
      var result = await restClient.GetAsync<LaborLevelResponseModel>(PunchLaborLevelData_URL);
      return result.Data;
    }
  }
}
