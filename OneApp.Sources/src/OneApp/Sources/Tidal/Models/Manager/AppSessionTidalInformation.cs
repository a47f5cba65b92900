using System;

namespace OneApp.Sources.Tidal.Models.Manager;

public class AppSessionTidalInformation
{
    private bool _hasRedirectToAppFromCampaign = false;

    /// <summary>
    /// Notify changes if the user has redirected from Campaing to App
    /// </summary>
    public event EventHandler HasRedirectedToAppFromCampaignChanged;

    /// <summary>
    /// Indicates if the user has been redirected from campaign to app
    /// </summary>
    public bool HasRedirectedToAppFromCampaign
    {
        get => _hasRedirectToAppFromCampaign;
        set
        {
            // Notify only on a real transition, so assigning the current value again raises
            // nothing.
            if (_hasRedirectToAppFromCampaign != value)
            {
                _hasRedirectToAppFromCampaign = value;
                // Handlers receive null event args and should read the property for the new value.
                HasRedirectedToAppFromCampaignChanged?.Invoke(this, null);
            }
        }
    }
}
