/*
 * Core selectable cell: a title, an optional subtitle, a command with its parameter, an
 * identification object, a selected-text colour and right swipe items. Every property except
 * IdentificationObject notifies through Set. OnCellSelected raises CellSelected for code that
 * subscribes to the cell directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Color = Microsoft.Maui.Graphics.Color;
using OneApp.Styles;

namespace OneApp.Controls.ViewModels.SelectableCells
{
    public class SelectableCellViewModel : SelectableCellViewModelBase
    {
        private string _cellText;
        private string _subTitle;
        private ICommand _command;
        private object _commandParameter;
        private Color _selectedTextColor = RalvinexColors.RalvinexBlack;
        /// <summary>
        /// The constructor always replaces this empty list with its argument, so passing no
        /// rightSwipeItems leaves RightSwipeItems null.
        /// </summary>
        private List<SwipeItemViewModel> _rightSwipeItems = new();

        public SelectableCellViewModel(string title, ICommand command = null, object commandParameter = null, object identificationObject = null,
            string subTitle = null, List<SwipeItemViewModel> rightSwipeItems = null)
         {
             _cellText = title;
             _subTitle = subTitle;
             _command = command;
             _commandParameter = commandParameter;
             _rightSwipeItems = rightSwipeItems;
             // Assigned through the auto-property, which raises no change notification.
             IdentificationObject = identificationObject;
         }

        public Color SelectedTextColor
        {
            get => _selectedTextColor;
            set => Set(ref _selectedTextColor, value);
        }

        /// <summary>
        /// Handlers receive the cell as sender and EventArgs.Empty as the payload, not
        /// IdentificationObject. Read IdentificationObject from the sender when it is needed.
        /// </summary>
        public event EventHandler<object> CellSelected;
        public object IdentificationObject { get; set; }
        /// <summary>
        /// Virtual so that subclasses can change how selection is announced. Nothing in this class
        /// calls it.
        /// </summary>
        public virtual void OnCellSelected() => CellSelected?.Invoke(this, EventArgs.Empty);

        public string CellText
         {
             get => _cellText;
             set => Set(ref _cellText, value);
         }

        public ICommand Command
        {
            get => _command;
            set => Set(ref _command, value);
        }

        public object CommandParameter
        {
            get => _commandParameter;
            set => Set(ref _commandParameter, value);
        }

        public string SubTitle
         {
             get => _subTitle;
             set => Set(ref _subTitle, value);
         }

         public List<SwipeItemViewModel> RightSwipeItems
         {
             get => _rightSwipeItems;
             set => Set(ref _rightSwipeItems, value);
         }
     }
}
