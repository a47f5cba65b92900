/*
 * Read-only description of a page's loading indicator, built only through its three factories
 * because the constructor is private.
 */
namespace OneApp.Core.Models
{
    using OneApp.Core.Models.Animation;

    public class PageLoadingState
    {
        private PageLoadingState(bool isLoading, string title = "", string body = "", bool fullScreen = false, LottieAnimationTypes type = LottieAnimationTypes.Loading)
        {
            IsLoading = isLoading;
            Title = title;
            Body = body;
            FullScreen = fullScreen;
            Type = type;
        }

        public bool IsLoading { get; }

        public string Title { get; }

        public string Body { get; }

        public bool FullScreen { get; }

        public LottieAnimationTypes Type { get; }

        /// <summary>
        /// Always leaves Body empty; only this factory chooses the animation type and the
        /// full-screen flag.
        /// </summary>
        public static PageLoadingState LoadWithSpecialAnimation(LottieAnimationTypes type, bool fullScreen, string title)
            => new(true, title, string.Empty, fullScreen, type);

        public static PageLoadingState Load(string title = "", string body = "")
            => new(true, title, body);

        /// <summary>
        /// IsLoading is false with empty title and body; the animation and full-screen values keep
        /// their defaults.
        /// </summary>
        public static PageLoadingState Stop()
            => new(false);
    }
}
