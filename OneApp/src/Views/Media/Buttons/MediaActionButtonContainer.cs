/*
 * Lays out action buttons side by side in a 20-column grid. Each button spans as many columns as
 * its size type's integer value and starts where the previous one ended. The request list is
 * rendered at construction. The constructor also gives the view model a command that clears the
 * grid and renders the current list again, which the view model can run to refresh the layout.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using OneApp.Logging;
using OneApp.ViewModels.Media.ActionButton;

namespace OneApp.Views.Media.Buttons
{
    public class MediaActionButtonContainer : ContentView
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaActionButtonContainer));

        private readonly MediaActionButtonContainerViewModel _viewModel;
        private readonly Grid _containerGrid;

        public MediaActionButtonContainer(MediaActionButtonContainerViewModel viewModel)
        {
            BindingContext = _viewModel = viewModel;

            _containerGrid = new Grid
            {
                ColumnSpacing = 8,
            };
            // Twenty equal columns make up the full row width; the warning below compares the
            // total span against this count.
            for (var i = 0; i < 20; i++)
            {
                _containerGrid.AddColumnDefinition(new ColumnDefinition());
            }
            Content = _containerGrid;

            InsertButtons(viewModel.MediaButtonRequests);
            viewModel.ButtonRequestsUpdatedCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(OnButtonUpdated);
        }

        private void OnButtonUpdated()
        {
            _containerGrid.Children.Clear();
            InsertButtons(_viewModel.MediaButtonRequests);
        }

        private void InsertButtons(List<MediaActionButtonContainerRequest> buttonRequests)
        {
            var currentButtonOffset = 0;

            foreach (var request in buttonRequests)
            {
                // Toggle view models get the toggle subclass; every other view model gets a plain
                // button.
                MediaActionButton newButton = request.ViewModel switch
                {
                    MediaActionToggleButtonViewModel toggleButton => new MediaActionToggleButton(toggleButton),
                    _ => new MediaActionButton(request.ViewModel),
                };

                _containerGrid.Add(newButton, currentButtonOffset, 0);
                Grid.SetColumnSpan(newButton, (int)request.ButtonType);

                currentButtonOffset += (int)request.ButtonType;
            }

            if (currentButtonOffset > 20)
            {
                _logger.Warn($"Buttons exceed expected full range of buttons - it might not look as expected");
            }

            // An empty request list hides the whole container instead of leaving an empty row.
            IsVisible = buttonRequests.Any();
        }
    }
}
