/*
 * Holds the bindable state of a selectable cell that adds an optional right icon, an optional
 * animation and an availability flag to the base cell's text, command and swipe items; each setter
 * writes through the inherited Set, which notifies bindings on change.
 */
using System.Collections.Generic;
using System.Windows.Input;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;

namespace OneApp.Controls.ViewModels.SelectableCells
{
    /// <summary>
    /// Selectable cell with a right icon, an optional Lottie animation and an availability flag.
    /// </summary>
    public class SwipeableActionCellViewModel : SelectableCellViewModel
    {
        private FontImageEnum? _rightFontImage;
        private LottieAnimationTypes? _animation;
        /// <summary>
        /// Starts false; callers set it after construction.
        /// </summary>
        private bool _isAvailable;

        /// <summary>
        /// The subtitle is always passed to the base as null, so only a later SubTitle assignment
        /// gives this cell one.
        /// </summary>
        public SwipeableActionCellViewModel(string title, ICommand command = null, object commandParameter = null, FontImageEnum? rightFontImage = null, LottieAnimationTypes? animation = null,
            object identificationObject = null, List<SwipeItemViewModel> rightSwipeItems = null)
            : base(title, command, commandParameter, identificationObject, null, rightSwipeItems)
        {
            _rightFontImage = rightFontImage;
            _animation = animation;
        }

        public FontImageEnum? RightFontImage
        {
            get => _rightFontImage;
            // Setting the same icon again raises no notification, since Set ignores equal values.
            set => Set(ref _rightFontImage, value);
        }

        public bool IsAvailable
        {
            get => _isAvailable;
            set => Set(ref _isAvailable, value);
        }

        public LottieAnimationTypes? Animation
        {
            get => _animation;
            set => Set(ref _animation, value);
        }
    }
}
