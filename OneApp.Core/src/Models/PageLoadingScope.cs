namespace OneApp.Core.Models
{
    using System;
    using OneApp.Core.Interfaces.Loading;

    /// <summary>
    /// Shows the app loader from creation until disposal.
    /// </summary>
    public sealed class PageLoadingScope : IDisposable
    {
        private readonly IAppLoader _appLoader;
        private bool _disposed;

        public PageLoadingScope(IAppLoader appLoader)
        {
            _appLoader = appLoader;
            _appLoader.SetLoadingState(PageLoadingState.Load());
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            _appLoader.SetLoadingState(PageLoadingState.Stop());
        }
    }
}
