/*
 * Shared connection and proof-of-ownership wait limits, some held as TimeSpan and some as whole
 * seconds.
 */
namespace OneApp.SharedPortableAudio
{
    public static class PortableAudioConnectionTimeouts
    {
        public static readonly TimeSpan ConnectionTimeOut120Seconds = TimeSpan.FromSeconds(120);        
        public static readonly TimeSpan ConnectionTimeOut55Seconds = TimeSpan.FromSeconds(55);        
        public static readonly TimeSpan ConnectionTimeOut35Seconds = TimeSpan.FromSeconds(35);        
        public static readonly TimeSpan ConnectionTimeOut25Seconds = TimeSpan.FromSeconds(25);
        public static readonly TimeSpan ConnectionTimeOut10Seconds = TimeSpan.FromSeconds(10);
        public static readonly TimeSpan ConnectionTimeOut5Seconds = TimeSpan.FromSeconds(5);
        public static readonly int AwaitPlayPOOAuthenticationTimeOutAsSec = 30;
        public static readonly int AwaitBaldwinPOOAuthenticationTimeOutAsSec = 20;
        /// <summary>
        /// Static readonly fields initialize in textual order, so this must stay below
        /// AwaitBaldwinPOOAuthenticationTimeOutAsSec. If it were moved above it, it would read 0
        /// and become a zero TimeSpan.
        /// </summary>
        public static readonly TimeSpan AwaitBaldwinPOOAuthenticationTimeOutAsTimeSpan = TimeSpan.FromSeconds(AwaitBaldwinPOOAuthenticationTimeOutAsSec);
    }
}
