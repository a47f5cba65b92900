/*
 * Describes an information text block with an optional image, a formatted title, optional
 * formatted details, a collapsed flag, an animation duration and a command that takes an Element
 * value. Every public constructor chains to the last one; the string overloads wrap their text in
 * FormattedText. Title and Details are string views over the formatted fields, and their setters
 * convert through ToFormattedText.
 */
using System;

using CommunityToolkit.Mvvm.Input;

using OneApp.Core.Extensions;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Images;
using OneApp.Controls.Contracts;

namespace OneApp.Controls.ViewModels.Text
{
    public class InformationTextViewModel : ControlViewModelBase
    {
        /// <summary>
        /// Tells a ClickCommand handler which part of the block was hit; None is first, so it is
        /// the enum's default value.
        /// </summary>
        public enum Element
        {
            None,
            Image,
            Title,
            Details,
            Link
        }

        private ImageType _image;
        private FormattedText _formattedTitle;
        private FormattedText _formattedDetails;
        private bool _isCollapsed;
        private RelayCommand<Element> _clickCommand;
        private TimeSpan _animationSpeed = TimeSpan.FromMilliseconds(333);

        public InformationTextViewModel(string title, string details = null) : this(ImageType.None, title, details)
        {
        }

        public InformationTextViewModel(ImageType image, string title, string details = null) : this(image, title, details, null)
        {
        }

        public InformationTextViewModel(ImageType image, string title, RelayCommand<Element> clickCommand) : this(image, title, null, clickCommand)
        {
        }

        /// <summary>
        /// Details that are null or empty become null rather than an empty FormattedText; for
        /// example, details "" leave Details reading null.
        /// </summary>
        public InformationTextViewModel(ImageType image, string title, string details, RelayCommand<Element> clickCommand = null) : this(image, new FormattedText(title), string.IsNullOrEmpty(details) ? null : new FormattedText(details), clickCommand)
        {
        }

        public InformationTextViewModel(FormattedText title, FormattedText details = null) : this(ImageType.None, title, details)
        {
        }

        public InformationTextViewModel(ImageType image, FormattedText title, FormattedText details = null) : this(image, title, details, null)
        {
        }

        public InformationTextViewModel(ImageType image, FormattedText title, RelayCommand<Element> clickCommand) : this(image, title, null, clickCommand)
        {
        }

        /// <summary>
        /// The constructor assigns through the properties, so a title or details that differ from
        /// the current null value also raise Title or Details.
        /// </summary>
        public InformationTextViewModel(ImageType image, FormattedText title, FormattedText details, RelayCommand<Element> clickCommand = null)
        {
            Image = image;
            FormattedTitle = title;
            FormattedDetails = details;
            ClickCommand = clickCommand;
        }

        public RelayCommand<Element> ClickCommand { get => _clickCommand; set => Set(ref _clickCommand, value); }
        public bool IsCollapsed { get => _isCollapsed; set => Set(ref _isCollapsed, value); }
        public ImageType Image { get => _image; set => Set(ref _image, value); }
        public string Title { get => _formattedTitle?.Text; set => FormattedTitle = value.ToFormattedText(); }
        /// <summary>
        /// The formatted setters raise the matching string property only when Set reports a real
        /// change, so a repeated assignment notifies nothing.
        /// </summary>
        public FormattedText FormattedTitle { get => _formattedTitle; set { if (Set(ref _formattedTitle, value)) { RaisePropertyChanged(nameof(Title)); } } }
        public string Details { get => _formattedDetails?.Text; set => FormattedDetails = value.ToFormattedText(); }
        public FormattedText FormattedDetails { get => _formattedDetails; set { if (Set(ref _formattedDetails, value)) { RaisePropertyChanged(nameof(Details)); } } }
        public TimeSpan AnimationSpeed { get => _animationSpeed; set => Set(ref _animationSpeed, value); }
    }
}
