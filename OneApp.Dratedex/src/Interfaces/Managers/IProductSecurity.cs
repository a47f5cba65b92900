/*
 * Declares product security operations: assigning or changing credentials, connecting a product to
 * a cloud at a given base URL with an access token, reading the cloud connection status and
 * credentials info, and sending Wi-Fi credentials.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.ConnectedAudio.Security;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Device.Profiles.Network;
using OneApp.Dratedex.Helpers.Security;

namespace OneApp.Dratedex.Interfaces.Managers;

public interface IProductSecurity
{
  /// <summary>
  /// Setting and modifying both report Assigned, AlreadyAssigned, Failed or Unknown, not a plain
  /// bool.
  /// </summary>
  Task<ProductCredentialsAssignmentResult> SetCredentialInProductAsync(IProduct product, Credential credentials);
  Task<ProductCredentialsAssignmentResult> ModifyCredentialInProductAsync(IProduct product, Credential credentials);

  Task<bool> SetCloudConnectionAsync(IProduct product, string cloudBaseUrl, string productAccessToken);
  Task<ProductCloudConnectionStatus> GetCloudConnectionStatusAsync(IProduct product, string expectedCloudBaseUrl);
  Task<ProductCredentialsInfo> GetCredentialsInfoAsync(IProduct product);
  /// <summary>
  /// Unlike the other members, this one takes a BnrProtocolApi rather than an IProduct.
  /// </summary>
  Task<ProductCredentialsAssignmentResult> SetWifiCredentialsAsync(BnrProtocolApi protocolApi, WirelessNetwork network,
    string password);
}
