// Stand-in for FFImageLoading's logger contract (package FFImageLoading): the members the
// time-clock app implements.
using System;

namespace FFImageLoading.Helpers
{
    public interface IMiniLogger
    {
        void Debug(string message);
        void Error(string errorMessage);
        void Error(string errorMessage, Exception ex);
    }
}
