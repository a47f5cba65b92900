/*
 * Contract that asynchronously loads employee home data as one response model.
 */
using System.Threading.Tasks;
using OneApp.Models;

namespace OneApp.Interfaces.Repository
{
    public interface IEmployeeHomeRepository
    {
        Task<EmployeeHomeResponseModel> GetEmployeeHomeDataAsync();
    }
}
