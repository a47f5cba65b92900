/*
 * Holds the list of action button requests for a container. Every assignment of the list runs
 * ButtonRequestsUpdatedCommand so the view can rebuild its buttons.
 */
using System.Collections.Generic;
using System.Windows.Input;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using OneApp.Utilities.Extensions;

namespace OneApp.ViewModels.Media.ActionButton;

    public class MediaActionButtonContainerViewModel : ControlViewModelBase
    {
        private List<MediaActionButtonContainerRequest> _mediaButtonRequests = new ();

        public ICommand ButtonRequestsUpdatedCommand { get; set; }

        public List<MediaActionButtonContainerRequest> MediaButtonRequests
        {
            get => _mediaButtonRequests;
            set
            {
                Set(ref _mediaButtonRequests, value);
                // Runs after every assignment, even when the same list is assigned again. Changes
                // made inside the list without reassigning it do not run the command.
                ButtonRequestsUpdatedCommand?.TryExecute();
            }
        }
    }
