/*
 * Selectable cell that adds an icon to the base title, command and swipe items. One constructor
 * shows an image chosen by ImageType, with an optional source, and keeps a command. The other
 * shows a font glyph with a colour and an optional right-hand glyph, and passes no command or
 * parameter to the base. Every member stays settable afterwards and notifies through Set.
 */
using System.Collections.Generic;
using System.Windows.Input;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Styles;
using Color = Microsoft.Maui.Graphics.Color;

namespace OneApp.Controls.ViewModels.SelectableCells
{
    public class SelectableActionCellViewModel : SelectableCellViewModel
    {
        private FontImageEnum? _fontImage;
        /// <summary>
        /// Defaults to black, so ImageColor has a colour even when the image-type constructor is
        /// used, since that constructor never sets it.
        /// </summary>
        private Color _imageColor = RalvinexColors.RalvinexBlack;
        private ImageType? _imageType;
        private string _imageSource;
        private bool _alignTitleLeft;
        private FontImageEnum? _rightFontImage;

        public SelectableActionCellViewModel(string title, ICommand command, object commandParameter,
            ImageType? imageType, string imageSource = null, object identificationObject = null, List<SwipeItemViewModel> rightSwipeItems = null)
            : base(title, command, commandParameter, identificationObject, null, rightSwipeItems)
        {
            _imageType = imageType;
            _imageSource = imageSource;
        }

        /// <summary>
        /// Command and CommandParameter reach the base as null, so any command has to be assigned
        /// afterwards through the Command property.
        /// </summary>
        public SelectableActionCellViewModel(string title, FontImageEnum? fontImage, Color imageColor = null, 
            FontImageEnum? rightFontImage = null, object identificationObject = null, List<SwipeItemViewModel> rightSwipeItems = null) : base(title, null, null, identificationObject, null, rightSwipeItems)
        {
            _fontImage = fontImage;
            // A null colour falls back to black. For example, omitting imageColor yields
            // RalvinexBlack rather than a null Color.
            _imageColor = imageColor ?? RalvinexColors.RalvinexBlack;
            _rightFontImage = rightFontImage;
        }

        public FontImageEnum? FontImage
        {
            get => _fontImage;
            set => Set(ref _fontImage, value);
        }

        public Color ImageColor
        {
            get => _imageColor;
            set => Set(ref _imageColor, value);
        }

        public ImageType? ImageType
        {
            get => _imageType;
            set => Set(ref _imageType, value);
        }

        public string ImageSource
        {
            get => _imageSource;
            set => Set(ref _imageSource, value);
        }

        public FontImageEnum? RightFontImage
        {
            get => _rightFontImage;
            set => Set(ref _rightFontImage, value);
        }

        public bool AlignTitleLeft
        {
            get => _alignTitleLeft;
            set => Set(ref _alignTitleLeft, value);
        }
    }
}
