/*
 * Collects diagnostic data from portable audio products and uploads it to the cloud: captured
 * debug messages, session statistics and panic events. It can also ask a device to create a test
 * panic event. Each upload reads data from the product's DebugApi and encodes it as UTF-8 text. It
 * then asks the repository for an upload specification keyed by the serial, sends the bytes
 * through the content client to the returned URI, and confirms the upload with the repository.
 * Results are reported to the user as messenger hub notifications. An event mapper loaded from a
 * hosted JSON file is cached and reused to decode captured messages, and automatic panic uploads
 * are limited to one attempt per serial for the life of the instance.
 */
using System.Threading;
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Api.Health;
using OneApp.Syrotec.Models;
using OneApp.Syrotec.Models.Products;
using OneApp.Syrotec.MusicOnboarding;
using OneApp.Syrotec.Products;
using OneApp.Core;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Features;
using OneApp.Core.Models.Product.Logging;
using OneApp.Core.Models.Product.Onboarding;
using OneApp.Core.Models.Product.Repositories.Settings;
using OneApp.Core.Models.Product.Sources;
using OneApp.Core.Models.ProductHealthCenter;
using OneApp.Core.Models.ProductHealthCenter.Upload;
using OneApp.Core.Models.Support;
using OneApp.Core.Sources;
using OneApp.Cloud;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Api;
using OneApp.SharedPortableAudio.Api.Bluetooth;
using OneApp.SharedPortableAudio.Api.Bluetooth.Requests;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Timers;
using OneApp.Syrotec.Logic;


namespace OneApp.Syrotec.Utilities.Health;

public class BaldwinHealthUtil
{
    /// <summary>
    /// One logger shared by every instance.
    /// </summary>
    private static readonly ILogger _log = LoggerFactory.CreateLogger("BaldwinHealthUtil");
    /// <summary>
    /// Dependencies are held as Lazy and resolved only on first use through the properties below,
    /// so constructing this class does not build them.
    /// </summary>
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<IAppContentClient> _appContentClient;
    private readonly Lazy<IDeviceInfoProvider> _deviceInfoProvider;
    private readonly Lazy<IAppConfiguration> _appConfiguration;
    /// <summary>
    /// Cached event mapper. It stays null until GetBaldwinEventMapperAsync first runs and is
    /// replaced whenever it reports zero mappings.
    /// </summary>
    private BaldwinEventMapper? _eventMapper;
    /// <summary>
    /// Serials that have already had an automatic panic-event upload attempt. Entries are never
    /// removed, so the limit lasts as long as this instance.
    /// </summary>
    private readonly HashSet<string> _autoUploadedProducts = new HashSet<string>();

    /// <summary>
    /// The CDN base is resolved once, when the type is initialized, and shared by all instances.
    /// </summary>
    private static readonly string _cdnEndpointToUse = StaticBuildTypeManager.CdnEndpoint();

    /// <summary>
    /// Location of the hosted event map, built from the CDN base.
    /// </summary>
    private string baldwinEventMapUrl = $"{_cdnEndpointToUse}/files/baldwin/baldwin_event_map.json";

    public BaldwinHealthUtil(Lazy<IRepository> repository,
        Lazy<ITinyMessengerHub> messengerHub,
        Lazy<IAppContentClient> appContentClient,
        Lazy<IDeviceInfoProvider> deviceInfoProvider,
        Lazy<IAppConfiguration> appConfiguration)
    {
        _repository = repository;
        _messengerHub = messengerHub;
        _appContentClient = appContentClient;
        _deviceInfoProvider = deviceInfoProvider;
        _appConfiguration = appConfiguration;
    }

    private IRepository Repository => _repository.Value;
    private ITinyMessengerHub MessengerHub => _messengerHub.Value;
    private IAppContentClient AppContentClient => _appContentClient.Value;
    private IDeviceInfoProvider DeviceInfoProvider => _deviceInfoProvider.Value;

    /// <summary>
    /// Both capability checks read the same type capability flag, so a product supports panic
    /// events exactly when it supports the log stream.
    /// </summary>
    public bool SupportsPanicEvents(IProduct product) => product.ProductType.Capabilities.TypeCapabilities.SupportsBaldwin;
    public bool SupportsLogStream(IProduct product) => product.ProductType.Capabilities.TypeCapabilities.SupportsBaldwin;
    
    public async Task<BaldwinEventMapper> GetBaldwinEventMapperAsync()
    {
        // Reloads when nothing is cached or the cached mapper reports zero Mappings. An empty map
        // is therefore fetched again on the next call rather than reused.
        if (_eventMapper == null || _eventMapper.Mappings == 0)
          _eventMapper = await LoadBaldwinEventMapperFromHostedMapFileAsync();

        // The loader returns a new mapper on both its success and failure paths, so the cached
        // value is set here.
        return _eventMapper!;
    }

    public async Task<bool> UploadCapturedDebugStreamToCloudAsync(SyrotecPortableAudioProduct product)
    {
          // A null product ends the call without any notification.
          if (product == null) return false;

          var mapping = await GetBaldwinEventMapperAsync();
          // If DebugApi or MessageCapture is null, messages becomes null and is handled below as
          // "no data". The mapper decodes the captured messages before they are turned into lines.
          var messages = product.DebugApi?.MessageCapture?.GetCapturedMessages(mapping).ToList();

          if (messages == null || messages.Count == 0)
          {
              // PublishAsync is not awaited, so the notification is sent without waiting for it.
              MessengerHub.PublishAsync(new NotificationMessage("No captured data to upload", NotificationType.Error));
              return false;
          }

          try
          {
              // Generate file and retrieve upload specs
              var fileName = $"logstream_{product.Serial}_{DateTime.Now:yyyyMMddHHmm}.log";
              // The file name carries local time only to the minute, so two uploads of one serial
              // within the same minute get identical names.
              var uploadSpecs = await Repository.GetDeviceUploadSpecificationAsync(product.Serial, new DeviceUploadRequest
              {
                  Description = "Baldwin Debug Stream",
                  FileName = fileName,
                  SessionKey = SessionKeyUtil.BuildSessionKey(),
                  SoftwareVersion = product.SoftwareVersion,
                  UploadReason = UploadReason.UserRequested
              });

              // Upload if we have URI
              if (string.IsNullOrWhiteSpace(uploadSpecs.UploadUri))
              {
                  // An upload specification without a URI is treated as a failed upload.
                  MessengerHub.PublishAsync(new NotificationMessage("Failed to upload captured data", NotificationType.Error));
                  return false;
              }

              // Each captured message becomes one line of the uploaded log.
              var data = string.Join(Environment.NewLine, messages);
              using var ms = new MemoryStream(Encoding.UTF8.GetBytes(data));
              ms.Position = 0;

              // The repository's upload specification is copied into the SpecificationResponse
              // that the content client expects, and the text stream is sent through
              // UploadImageAsync.
              var uploaded = await AppContentClient.UploadImageAsync(new SpecificationResponse
              {
                  Headers = uploadSpecs.UploadHeaders,
                  HttpMethod = uploadSpecs.UploadMethod,
                  Id = uploadSpecs.Id.ToString(),
                  UploadUrl = uploadSpecs.UploadUri
              }, ms);

              // The && short-circuits, so the upload is confirmed with the repository only after
              // the transfer succeeded. Both steps must succeed for true.
              if (uploaded && await Repository.ConfirmDeviceUploadAsync(product.Serial, uploadSpecs))
              {
                  MessengerHub.PublishAsync(new NotificationMessage("Data uploaded", NotificationType.Notice));
                  return true;
              }

              // Reached when the transfer or the confirmation fails.
              MessengerHub.PublishAsync(new NotificationMessage("Failed to upload captured data", NotificationType.Error));
          }
          catch (Exception ex)
          {
              // Any exception from specification, transfer or confirmation is logged and reported,
              // and the method falls through to return false.
              _log.Warn(ex, "Failed to upload baldwin captured logs. Error=" + ex.Message);
              MessengerHub.PublishAsync(new NotificationMessage("Failure while uploading captured data", NotificationType.Error));
          }

          return false;
    }

    public async Task<bool> UploadSessionsToCloudAsync(SyrotecPortableAudioProduct product)
    {
        // Without a product or DebugApi there is nothing to read, and no notification is sent.
        if (product?.DebugApi == null) return false;

        var data = await product.DebugApi.GetSessionStatisticsAsync();
        // Only an empty list counts as "no sessions". A null result compares as not equal to 0 and
        // goes on to serialization.
        if (data?.Count == 0)
        {
            MessengerHub.PublishAsync(new NotificationMessage("No Sessions found",
                                                              NotificationType.Error,
                                                              CooldownDuration.None,
                                                              NotificationDuration.Long));
            return false;
        }

        try
        {
            // Indented JSON keeps the uploaded file readable by people.
            var serializedEvents = JsonSerializer.Serialize(data, new JsonSerializerOptions
                                                                  {
                                                                      WriteIndented = true
                                                                  });
            var uploadSpecs = await Repository.GetDeviceUploadSpecificationAsync(product.Serial, new DeviceUploadRequest
            {
                Description = "Baldwin Session Stats",
                FileName = $"session_stats_{product.Serial}_{DateTime.Now:yyyyMMddHHmm}.json",
                SessionKey = SessionKeyUtil.BuildSessionKey(),
                SoftwareVersion = product.SoftwareVersion,
                UploadReason = UploadReason.UserRequested
            });
            if (!string.IsNullOrWhiteSpace(uploadSpecs.UploadUri))
            {
                // Joining the single JSON string with an empty separator yields that same text,
                // which is encoded as UTF-8.
                using var ms = new MemoryStream(Encoding.UTF8.GetBytes(string.Join(String.Empty, serializedEvents)));
                ms.Position = 0;
                if (await AppContentClient.UploadImageAsync(new SpecificationResponse
                                                            {
                                                                Headers = uploadSpecs.UploadHeaders,
                                                                HttpMethod = uploadSpecs.UploadMethod,
                                                                Id = uploadSpecs.Id.ToString(),
                                                                UploadUrl = uploadSpecs.UploadUri
                                                            }, ms))
                {
                    // Success is notified only after the repository confirms the upload. A missing
                    // URI, a failed transfer or a failed confirmation returns false with no
                    // notification.
                    if (await Repository.ConfirmDeviceUploadAsync(product.Serial, uploadSpecs))
                    {
                        MessengerHub.PublishAsync(new NotificationMessage($"Uploaded {data?.Count} Sessions Data",
                                                                          NotificationType.Notice,
                                                                          CooldownDuration.None,
                                                                          NotificationDuration.Long));
                        return true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Exceptions are only logged here, so the user sees no message for a failed session
            // upload.
            _log.Warn(ex, "Failed to upload baldwin panic events. Error=" + ex.Message);
        }

        return false;
    }
    
    public async Task<bool> UploadPanicEventsToCloudAsync(SyrotecPortableAudioProduct product, bool resetPanicEventsOnSuccess, bool isAutomaticUpload)
    {
        // Without a product or DebugApi the call returns false before the automatic-upload guard,
        // so such a call does not use up the serial's one attempt.
        if (product?.DebugApi == null) return false;

        // The once-per-serial rule applies only to automatic uploads with a known serial. Manual
        // uploads and products without a serial skip it.
        if (isAutomaticUpload && product.Serial is not null)
        {
          if (_autoUploadedProducts.Contains(product.Serial))
          {
            _log.Info($"Product: {product.Serial} has already attempted auto-upload of panic events");
            return false;
          }
          // The serial is recorded before the attempt. An empty result, a failure or an exception
          // still blocks later automatic attempts for that serial.
          _autoUploadedProducts.Add(product.Serial);
        }

        var data = await product.DebugApi.GetPanicEventsAsync();
        // Same emptiness rule as for sessions: null data continues. The "none found" notice is
        // shown only for manual uploads.
        if (data?.Count == 0)
        {
            if (!isAutomaticUpload)
            {
              MessengerHub.PublishAsync(new NotificationMessage("No Panic Events found",
                                                                NotificationType.Error,
                                                                CooldownDuration.None,
                                                                NotificationDuration.Long));
            }
            return false;
        }

        try
        {
            var serializedEvents = JsonSerializer.Serialize(data, new JsonSerializerOptions
                                                                  {
                                                                      WriteIndented = true
                                                                  });
            // The upload reason tells the repository whether the upload was automatic or requested
            // by the user.
            var uploadSpecs = await Repository.GetDeviceUploadSpecificationAsync(product.Serial, new DeviceUploadRequest
            {
                Description = "Baldwin Panic Events",
                FileName = $"panic_events_{product.Serial}_{DateTime.Now:yyyyMMddHHmm}.json",
                SessionKey = SessionKeyUtil.BuildSessionKey(),
                SoftwareVersion = product.SoftwareVersion,
                UploadReason = isAutomaticUpload ? UploadReason.AutoUploadPanicEvents : UploadReason.UserRequested
            });
            if (!string.IsNullOrWhiteSpace(uploadSpecs.UploadUri))
            {
                using var ms = new MemoryStream(Encoding.UTF8.GetBytes(string.Join(String.Empty, serializedEvents)));
                ms.Position = 0;
                if (await AppContentClient.UploadImageAsync(new SpecificationResponse
                                                            {
                                                                Headers = uploadSpecs.UploadHeaders,
                                                                HttpMethod = uploadSpecs.UploadMethod,
                                                                Id = uploadSpecs.Id.ToString(),
                                                                UploadUrl = uploadSpecs.UploadUri
                                                            }, ms))
                {
                    if (await Repository.ConfirmDeviceUploadAsync(product.Serial, uploadSpecs))
                    {
                        // Events on the device are cleared only after the repository confirmed the
                        // upload, so they are not lost if the upload fails. A failed clear is
                        // logged, but the method still returns true.
                        if (resetPanicEventsOnSuccess)
                        {
                            _log.Info("Start resetting panic events for " + product.Serial);
                            if (!await product.DebugApi.ClearPanicEventsAsync(CancellationToken.None))
                            {
                                _log.Warn("failed to reset panic events for " + product.Serial);
                            }
                        }

                        // Automatic uploads stay silent on success as well as on failure.
                        if (!isAutomaticUpload)
                        {
                          MessengerHub.PublishAsync(new NotificationMessage($"Uploaded {data?.Count} Panic Events",
                                                                            NotificationType.Notice,
                                                                            CooldownDuration.None,
                                                                            NotificationDuration.Long));
                        }

                        return true;
                    }
                }
            }
          
        }
        catch (Exception ex)
        {
            _log.Warn(ex, "Failed to upload baldwin panic events. Error=" + ex.Message);
        }

        // Reached after data was found but the URI was missing, the transfer or confirmation
        // failed, or an exception was thrown. Only manual uploads show the failure.
        if (!isAutomaticUpload)
        {
          MessengerHub.PublishAsync(new NotificationMessage("Failed to upload Panic Events",
                                                            NotificationType.Error,
                                                            CooldownDuration.None,
                                                            NotificationDuration.Long));
        }
        return false;
    }

    /// <summary>
    /// Starts an automatic panic-event upload after a short delay, and clears the device's events
    /// once the upload is confirmed.
    /// </summary>
    public async Task StartDelayedPanicEventUploadAsync(IProduct product)
    {
        try
        {
            // Products without the capability are ignored without logging.
            if (!SupportsPanicEvents(product)) return;
            
            // Only products that resolve to an SyrotecPortableAudioProduct through
            // GetPortableProduct are uploaded. Any other product falls through silently.
            var baldwinProduct = product as SyrotecAndBaldwinProductBase;
            var portableProduct = baldwinProduct?.GetPortableProduct();
            if (portableProduct is SyrotecPortableAudioProduct bleProduct)
            {
                // Waits five seconds before uploading. The connection is checked after the wait,
                // so no upload starts on a product that disconnected during the delay.
                await Task.Delay(TimeSpan.FromSeconds(5));
                
                if (baldwinProduct is { IsConnected: true })
                {
                    // The result is ignored. Because the upload is automatic, it runs at most once
                    // per serial and shows no notifications.
                    await UploadPanicEventsToCloudAsync(bleProduct, true, true);
                }
            }
        }
       catch (Exception e)
       {
           // Any exception, including one from the capability check, is logged with the product
           // serial and not rethrown.
           _log.Warn("Failed to do delayed panic event upload for " + product.ProductInfo.Serial + ": " + e.Message);
       }
    }
    
     /// <summary>
     /// Asks the device to record a panic event and reports the outcome. A null product or DebugApi
     /// does nothing and shows no notification.
     /// </summary>
     public async Task CreatePanicEventAsync(SyrotecPortableAudioProduct portableProduct)
    {
      if (portableProduct?.DebugApi != null)
      {
        var success = await portableProduct.DebugApi.CreatePanicEventAsync(CancellationToken.None);

        var text = success ? "Created Panic Event" : "Did not create Panic Event";
        var color = success ? NotificationType.Notice : NotificationType.Error;
        
        MessengerHub.PublishAsync(new NotificationMessage(text, color));
      }
    }
     
    /// <summary>
    /// Downloads the hosted event map and builds a mapper from it. JSON property names are matched
    /// case-insensitively.
    /// </summary>
    private async Task<BaldwinEventMapper> LoadBaldwinEventMapperFromHostedMapFileAsync()
    {
        try
        {
            var responseStream = await _appContentClient.Value.GetContentAsync(baldwinEventMapUrl, false);
            var options = new JsonSerializerOptions() { PropertyNameCaseInsensitive = true };
            var baldwinEventMapSpec =  await JsonSerializer.DeserializeAsync<BaldwinEventMapSpecification>(responseStream, options);
            return new BaldwinEventMapper(baldwinEventMapSpec);
        }
        catch (Exception ex)
        {
            _log.Warn(ex, "Failed to load baldwin event map from CDN. Message: " + ex.Message);
            // On any failure a mapper built from null is returned instead of throwing, so
            // GetBaldwinEventMapperAsync always gets an instance.
            return new BaldwinEventMapper(null);
        }
    }
    
}
