/*
 * Builds a grouped support menu of three sections (general, contact, privacy), and each cell runs
 * one navigation call. The list is built once in the constructor, and only the remote-diagnostics
 * cell is kept in a field because its title changes later. When the view initializes, the page
 * reads the jabber id from its parameters for FAQ navigation. It also asks the diagnostics manager
 * for the account's consent and switches that cell to the revoked wording when consent is present.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Support;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Menu.Support
{
    public class MenuSupportPageModel : ListArchetypeViewModel
    {
        /// <summary>
        /// The caller must supply this parameter key. OnViewInitializedAsync reads it with the
        /// dictionary indexer, which throws KeyNotFoundException when the key is absent.
        /// </summary>
        public const string JabberIdKey = "JabberIdKey";
        private readonly INavigationService _navigationService;
        private readonly IAllowRemoteDiagnosticsManager _diagnosticsManager;

        /// <summary>
        /// The same instance sits in the privacy group, so retitling it changes the visible cell
        /// without rebuilding the list.
        /// </summary>
        private CommandActionCellViewModel _allowRemoteSupportCommandVM;

        /// <summary>
        /// Null until the view initializes; OnFAQGuides passes whatever value is here when the cell
        /// is tapped.
        /// </summary>
        private string? _jabberId;
        /// <summary>
        /// Starts from the default consent and is replaced by the manager's answer during
        /// initialization.
        /// </summary>
        private AccountConsent accountConsent = AccountConsent.CreateDefault();

        public MenuSupportPageModel(INavigationService navigationService, IAllowRemoteDiagnosticsManager diagnosticsManager)
        {
            ListArchetypeType = Core.Models.Enums.ListArchetypeTypesEnum.GroupedList;
            PageTitle = FeatureResources.GeneralSupport;

            _navigationService = navigationService;

            _diagnosticsManager = diagnosticsManager;

            _allowRemoteSupportCommandVM = new CommandActionCellViewModel(
                FeatureResources.PageTitleAllowRemoteDiagnostics,
                new RelayCommand(OnRemoteSupport),
                ImageType.ChevronRight);

            // Must run after _allowRemoteSupportCommandVM is assigned, because the privacy group
            // includes that instance; in the other order the list would hold null.
            GroupedList = CreateMenuItems();
        }

        public override bool UseBigTitle => true;

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            _jabberId = parameters[JabberIdKey];

            accountConsent = await _diagnosticsManager.GetIsAllowedRemoteDiagnosticsAsync();

            // Both branches assign a title, so the cell matches the latest consent answer even if
            // it was retitled on an earlier initialization.
            _allowRemoteSupportCommandVM.Title = accountConsent.HasConsent
                ? FeatureResources.PageTitleAllowRemoteDiagnosticsRevoked
                : FeatureResources.PageTitleAllowRemoteDiagnostics;
        }

        /// <summary>
        /// Cells end in either a chevron image or a right font-image arrow, and typing the lists as
        /// ActionCellBaseViewModel lets both kinds share a group.
        /// </summary>
        private GroupListObservableCollection CreateMenuItems()
        {
            var groupedList = new GroupListObservableCollection
            {
                new GroupObservableCollection<ActionCellBaseViewModel>(
                    FeatureResources.MenuSupportGeneral,
                    new List<ActionCellBaseViewModel>
                    {
                        new CommandActionCellViewModel(
                            FeatureResources.DiagnosticsFAQGuidelinesHeader,
                            new RelayCommand(OnFAQGuides), 
                            rightFontImage: FontImageEnum.arrow_u_right),
                        
                        new CommandActionCellViewModel(
                            FeatureResources.AccessControlTitle,
                            new RelayCommand(OnAccessControl),
                            ImageType.ChevronRight)
                    }),
                    
                new GroupObservableCollection<ActionCellBaseViewModel>(
                    FeatureResources.SupportViewButtonSupport,
                    new List<ActionCellBaseViewModel>
                    {
                        new CommandActionCellViewModel(
                            FeatureResources.DiagnosticsSendMessage,
                            new RelayCommand(OnSendUsAMessage),
                            rightFontImage: FontImageEnum.arrow_u_right),
                        new CommandActionCellViewModel(
                            FeatureResources.AccountSettingsDealerCallUs,
                            new RelayCommand(OnCallUs),
                            rightFontImage: FontImageEnum.arrow_u_right),
                    }),
                    
                new GroupObservableCollection<ActionCellBaseViewModel>(
                    FeatureResources.DiagnosticsPrivacySettings,
                    new List<ActionCellBaseViewModel>
                    {
                        _allowRemoteSupportCommandVM,

                        new CommandActionCellViewModel(
                            FeatureResources.PageTitleAllowProactiveDiagnostics,
                            new RelayCommand(OnProactiveSupport),
                            ImageType.ChevronRight)
                    })
            };

            return groupedList;
        }

        private void OnFAQGuides()
        {
            _navigationService.NavigateToFaqGuides(_jabberId);
        }

        private void OnAccessControl()
        {
            _navigationService.NavigateToAccessControl();
        }

        private void OnSendUsAMessage()
        {
            _navigationService.NavigateToContactUs(null);
        }

        private void OnCallUs()
        {
            _navigationService.NavigateToCallUs();
        }

        private void OnRemoteSupport()
        {
            _navigationService.NavigateToRemoteSupport();
        }

        private void OnProactiveSupport()
        {
            _navigationService.NavigateToProactiveSupport(false);
        }
    }
}
