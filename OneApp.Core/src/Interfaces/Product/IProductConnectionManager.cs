using OneApp.Core.Models.Networking;
using System;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Product;

/// <summary>
/// holds some information about the connection to the product
/// </summary>
public interface IProductConnectionManager : IDisposable, IObservableProductConnector
{
    /// <summary>
    /// true if the connection to the product exists
    /// </summary>
    public bool IsConnected { get; }

    /// <summary>
    /// making a ping to the product, the ping will update if the connection is there
    /// </summary>
    public Task<bool> PingAsync(bool updateConnectionStatus = false);
}
