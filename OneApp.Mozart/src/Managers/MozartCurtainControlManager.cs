/*
 * Reads and sets the product's curtain position through the curtain control API, and forwards
 * curtain status notifications as CurtainPositionChanged events. The Convert overloads translate
 * between core and device models: outgoing positions through an explicit switch, incoming status
 * by matching enum names. The constructor subscribes to curtain status notifications.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Curtain;
using OneApp.Logging;
using OneApp.Core.Models.Notification;
using OneApp.Mozart.Api;
using OneApp.Mozart.Notifications;

namespace OneApp.Mozart.Managers;

internal class MozartCurtainControlManager : IProductCurtainControlManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MozartCurtainControlManager");

    private readonly MozartCurtainControlApi _curtainControlApi;
    private readonly IMozartNotificationHandler _notificationHandler;

    public MozartCurtainControlManager(MozartCurtainControlApi curtainControlApi, IMozartNotificationHandler notificationHandler)
    {
        _curtainControlApi = curtainControlApi;
        _notificationHandler = notificationHandler;
        AttachEventHandlers();
    }

    public event EventHandler<CurtainStatus> CurtainPositionChanged;

    /// <summary>
    /// On failure it logs the response error and returns null rather than throwing.
    /// </summary>
    public async Task<CurtainStatus> GetCurtainPositionAsync()
    {
        var response = await _curtainControlApi.GetMozartCurtainStatus();

        if (response.IsSuccessful)
        {
            return Convert(response.Result);
        }

        _logger.Warn($"Failed to get product curtain position. Error: {response.ResponseError}");

        return null;
    }

    /// <summary>
    /// Reports failure as false after logging, so callers must check the result.
    /// </summary>
    public async Task<bool> SetCurtainPositionAsync(CurtainPosition curtainPosition)
    {
        var curtainPositionRequest = Convert(curtainPosition);

        var response = await _curtainControlApi.PutProductCurtainMove(curtainPositionRequest);

        if (response.IsSuccessful)
        {
            return true;
        }

        _logger.Warn($"Failed to set the curtain position. Error: {response.ResponseError}");
        return false;
    }

    private void AttachEventHandlers()
    {
        _notificationHandler.OnCurtainStatus += OnCurtainPositionChanged;
    }

    private void DetachEventHandlers()
    {
        _notificationHandler.OnCurtainStatus -= OnCurtainPositionChanged;
    }

    private void OnCurtainPositionChanged(object sender, NotificationEventArgs<MozartProductCurtainStatus> e)
    {
        CurtainPositionChanged?.Invoke(this, Convert(e.Notification));
    }

    /// <summary>
    /// Only Closed, Narrow and Wide are mapped; any other value leaves Value at its default in the
    /// request.
    /// </summary>
    private MozartProductCurtainPosition Convert(CurtainPosition position)
    {
        var positionRequest = new MozartProductCurtainPosition();
        switch (position)
        {
            case CurtainPosition.Closed:
                positionRequest.Value = MozartProductCurtainPositionValue.Closed;
                break;
            case CurtainPosition.Narrow:
                positionRequest.Value = MozartProductCurtainPositionValue.Narrow;
                break;
            case CurtainPosition.Wide:
                positionRequest.Value = MozartProductCurtainPositionValue.Wide;
                break;
        }

        return positionRequest;
    }

    private CurtainStatus Convert(MozartProductCurtainStatus status)
    {
        // Matches by name, so a device position converts only if its name equals a CurtainPosition
        // member; when none matches, TryParse leaves result at the enum's default, and the return
        // value is ignored.
        Enum.TryParse(status.Position.ToString(), out CurtainPosition result);

        return new CurtainStatus()
        {
            Moving = status.Moving,
            Position = result
        };
    }
}
