/*
 * Turns the free-form cast version text of a ChromeCastSetupInfo into a System.Version, returning
 * 0.0 when that text is null or can't be read.
 */
using OneApp.Core.Models.Error;
using OneApp.Core.Models.ChromeCast;
using OneApp.Logging;
using System;
using System.Text.RegularExpressions;

namespace OneApp.PageModels.Features.ProductSetup.Generic;

public static class ChromecastVersionInfoExtension
{
    public static Version Convert(this ChromeCastSetupInfo chromeCastSetupInfo, ILogger logger = null)
    {
        if (chromeCastSetupInfo.CastVersion == null)
        {
            return new Version(0, 0);
        }

        if (Version.TryParse(chromeCastSetupInfo.CastVersion, out var version))
        {
            return version;
        }

        // Only text with three or more dot-separated parts gets the regex fallback. For example,
        // "1.36.159268-beta" fails TryParse but yields 1.36, while "1.2x" returns 0.0.
        if ((chromeCastSetupInfo.CastVersion.Split(".")).Length > 2)
        {
            try
            {
                Match match = Regex.Match(chromeCastSetupInfo.CastVersion, @"^(\d+\.\d+)|^(\d{8})");
                if (match.Success)
                {
                    var versionText = string.Empty;
                    if (match.Groups[1].Success)
                    {
                        versionText = match.Groups[1].Value;
                    }
                    else if(match.Groups[2].Success)
                    {
                        // Eight bare leading digits get ".0" appended because the Version string
                        // constructor needs at least two components.
                        versionText = match.Groups[2].Value + ".0";
                    }
                    return new Version(versionText);
                }
                return new Version(0, 0);
            }
            catch (Exception ex)
            {
                // Catches cases such as a matched number too large for an Int32; the error is
                // logged only when a logger was passed.
                logger?.Error(ex, $"Error parsing chromecast version: {chromeCastSetupInfo?.CastVersion}");
                return new Version(0, 0);
            }

        }

        return new Version(0, 0);
    }

}
