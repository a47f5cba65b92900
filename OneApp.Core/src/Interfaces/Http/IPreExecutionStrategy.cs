/*
 * A hook that receives the outgoing request message before an HTTP call is sent.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Http;

public interface IPreExecutionStrategy
{
    Task FirePreExecutionAsync(HttpRequestMessage requestMessage);
}
