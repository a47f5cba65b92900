/*
 * Action cell that carries a title and a list of image buttons. Each button is an immutable
 * MultiCommandAction that pairs an image with a command and an optional command parameter.
 */
using System.Windows.Input;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class MultiCommandActionCellViewModel : ActionCellBaseViewModel
{
    public class MultiCommandAction
    {
        private readonly ImageType _image;

        private readonly ICommand _command;

        private readonly object _commandParameter;

        public ImageType Image => _image;

        public ICommand Command => _command;

        public object CommandParameter => _commandParameter;

        public MultiCommandAction(ImageType image, ICommand command, object commandParameter = null)
        {
            _image = image;
            _command = command;
            _commandParameter = commandParameter;
        }
    }

    /// <summary>
    /// The caller's list is stored by reference and exposed as is. List raises no change events, so
    /// edits made to it after binding are not announced.
    /// </summary>
    private List<MultiCommandAction> _actions;

    public List<MultiCommandAction> Actions => _actions;

    public MultiCommandActionCellViewModel(string title, List<MultiCommandAction> actions)
        : base(title)
    {
        _actions = actions;
    }
}
