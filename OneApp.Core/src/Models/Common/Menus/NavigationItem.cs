/*
 * Bindable navigation entry that carries a command plus one of a font glyph, an image or a title,
 * chosen by which constructor is used; the other two stay null until set. Every setter passes its
 * backing field to the base class's Set.
 */
using System.Windows.Input;
using OneApp.Core;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;

namespace OneApp.Core.Models.Common.Menus;

public class NavigationItem : ViewModelBase
{
    private ImageType? _image = null;
    private FontImageEnum? _fontImage = null;
    private string _title = null;
    private ICommand? _command;

    public NavigationItem(FontImageEnum fontImage, ICommand command)
    {
        _command = command;
        _fontImage = fontImage;
    }

    public NavigationItem(ImageType image, ICommand command)
    {
        _command = command;
        _image = image;
    }

    public NavigationItem(string title, ICommand command)
    {
        _command = command;
        _title = title;
    }

    public ICommand Command
    {
        // The ! only silences nullable warnings, so a null command is returned as it is.
        get => _command!;
        set => Set(ref _command, value);
    }

    public ImageType? Image
    {
        get => _image;
        set => Set(ref _image, value);
    }

    public FontImageEnum? FontImage
    {
        get => _fontImage;
        set => Set(ref _fontImage, value);
    }

    public string Title
    {
        get => _title;
        set => Set(ref _title, value);
    }
}
