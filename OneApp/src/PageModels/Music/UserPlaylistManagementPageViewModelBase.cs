/*
 * Abstract base for pages that manage a user's Tidal playlist. It holds name and description form
 * fields and a confirmation command that is enabled only while the name has non-whitespace text.
 * On view initialization it reads an optional content id and a JSON-serialized AppTidalPlaylist
 * from the navigation parameters, then passes the playlist to derived classes through
 * OnDerivedViewInitializedAsync. Derived classes supply the action behind the confirmation
 * command.
 */
using System.Text.Json;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;
using OneApp.Strings;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.Music
{
    /// <summary>
    /// OneApp UserPlaylistManagementPageViewModelBase.
    /// </summary>
    public abstract class UserPlaylistManagementPageViewModelBase : FixedArchetypeModel
    {
        /// <summary>
        /// Navigation parameter keys read in OnViewInitializedAsync; the playlist value is expected
        /// to be an AppTidalPlaylist serialized as JSON.
        /// </summary>
        public const string MediaItemContentIdParameterKey = "MediaItemContentIdParameterKey";
        public const string PlaylistParameterKey = "PlaylistParameterKey";

        /// <summary>
        /// Initializes a new instance of the <see cref="UserPlaylistManagementPageViewModelBase"/> class.
        /// </summary>
        /// <param name="tidalApi">Tidal api client.</param>
        /// <param name="appServices">Application services.</param>
        /// <param name="appManagers">Application managers.</param>
        /// <param name="pageTitle">Page title.</param>
        public UserPlaylistManagementPageViewModelBase(ITidalApi tidalApi, IAppServices appServices, IAppManagers appManagers, string pageTitle)
        {
            TidalApi = tidalApi;
            AppServices = appServices;
            AppManagers = appManagers;
            PageTitle = pageTitle;

            // CanExecuteCommand is the predicate and also mirrors its result onto the footer hero
            // button.
            ConfirmationCommand = new RelayCommand(ConfirmationCommandExecuted, CanExecuteCommand);

            PlaylistNameFormFieldVM = new FormFieldViewModel(new EntryInputViewModel())
            {
                Title = FeatureResources.UserPlaylistsManagementPageNamePlaylist,
            };

            // The validator runs on name input and, as a side effect, makes the confirmation
            // command re-check whether it can run.
            PlaylistNameFormFieldVM.ActionViewModel.Validator = ValidateTitle;

            PlaylistDescriptionFormFieldVM = new FormFieldViewModel(new EntryInputViewModel())
            {
                Title = FeatureResources.UserPlaylistsManagementPageDescription,
            };
        }

        /// <inheritdoc/>
        public override bool HasTabbar => true;

        /// <inheritdoc/>
        public override bool HasMiniPlayer => true;

        public RelayCommand ConfirmationCommand { get; }

        public FormFieldViewModel PlaylistNameFormFieldVM { get; }

        public FormFieldViewModel PlaylistDescriptionFormFieldVM { get; }

        protected AppTidalPlaylist AppPlaylist { get; private set; }

        /// <summary>
        /// Empty when the navigation parameters have no content id entry.
        /// </summary>
        protected string MediaItemContentId { get; private set; } = string.Empty;

        protected ITidalApi TidalApi { get; }

        protected IAppServices AppServices { get; }

        protected IAppManagers AppManagers { get; }

        protected virtual Task OnDerivedViewInitializedAsync(AppTidalPlaylist appPlaylist) => Task.CompletedTask;

        protected abstract void ConfirmationCommandExecuted();

        /// <inheritdoc/>
        protected sealed override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            MediaItemContentId = parameters.GetOrDefaultValue(MediaItemContentIdParameterKey, string.Empty);

            var playlist = parameters[PlaylistParameterKey];

            // With a null value, AppPlaylist keeps its current value (null on first use), and the
            // derived hook receives that.
            if (playlist is not null)
            {
                AppPlaylist = JsonSerializer.Deserialize<AppTidalPlaylist>(playlist)!;
            }

            OnDerivedViewInitializedAsync(AppPlaylist);

            return base.OnViewInitializedAsync(parameters);
        }

        private bool CanExecuteCommand()
        {
            // Whitespace-only names such as "   " count as empty, so the command and the hero
            // button are both disabled.
            var isEnabled = !string.IsNullOrWhiteSpace(PlaylistNameFormFieldVM.Value);
            FooterViewModel.Hero.IsEnabled = isEnabled;
            return isEnabled;
        }

        private Task<bool> ValidateTitle(string? title)
        {
            // The null-conditional guards calls made before ConfirmationCommand is assigned.
            ConfirmationCommand?.NotifyCanExecuteChanged();
            var emptyErrorText = Validator.ValidateInputTextIsEmpty(title, FeatureResources.PlaylistNameText);

            if (!string.IsNullOrEmpty(emptyErrorText))
            {
                PlaylistNameFormFieldVM.ErrorText = emptyErrorText;
            }

            // The title is valid only when the validator helper returned no error text.
            return Task.FromResult(emptyErrorText == null);
        }
    }
}
