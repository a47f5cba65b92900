/*
 * Action cell with a title, a description, a value text, an optional command with its parameter,
 * and an optional right glyph. The constructor fills the fields directly. Every property setter
 * stores through Set, so later changes notify bound views.
 */
using System.Windows.Input;
using OneApp.Core.Models.FontImage;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class MultilineInfoActionCellViewModel : ActionCellBaseViewModel
{
    private string _description;
    private string _value;
    private ICommand _command;
    private object _commandParameter;
    private FontImageEnum? _rightFontImage;

    /// <summary>
    /// Every argument except the title is optional and defaults to null, so a cell may have no
    /// command, parameter or glyph at all.
    /// </summary>
    public MultilineInfoActionCellViewModel(string title, string description = null, string value = null, ICommand command = null, object commandParameter = null, FontImageEnum? rightFontImage = null) : base(title)
    {
        _description = description;
        _value = value;
        _command = command;
        _commandParameter = commandParameter;
        _rightFontImage = rightFontImage;
    }

    public string Description
    {
        get
        {
            return _description;
        }
        set
        {
            Set(ref _description, value, "Description");
        }
    }

    public string Value
    {
        get
        {
            return _value;
        }
        set
        {
            Set(ref _value, value, "Value");
        }
    }

    public ICommand Command
    {
        get
        {
            return _command;
        }
        set
        {
            Set(ref _command, value, "Command");
        }
    }

    public object CommandParameter
    {
        get
        {
            return _commandParameter;
        }
        set
        {
            Set(ref _commandParameter, value, "CommandParameter");
        }
    }

    public FontImageEnum? RightFontImage
    {
        get
        {
            return _rightFontImage;
        }
        set
        {
            Set(ref _rightFontImage, value, "RightFontImage");
        }
    }
}
