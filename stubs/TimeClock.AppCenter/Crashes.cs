// Stand-in for Microsoft App Center Crashes (package Microsoft.AppCenter.Crashes): errors are only
// written to the trace, nothing is sent.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            AppCenter.Write("error " + exception);
        }
    }
}
