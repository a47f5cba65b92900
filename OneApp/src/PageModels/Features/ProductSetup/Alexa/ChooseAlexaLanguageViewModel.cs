/*
 * Presents the Alexa languages offered for the product during setup as a radio list and hands the
 * chosen language code to the next setup step. On initialization it takes the setup conductor's
 * available languages and, in QA-type builds, trims them to a version whitelist. It then builds
 * one radio cell per display name and preselects the earlier choice if that language is still
 * offered. Load and unload attach and detach the selection handler, which records the picked
 * display name. The footer's primary button maps that name back to a language code and advances
 * the setup conductor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Controls.Resources;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Features.Capabilities;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.VoiceAssistant;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Features.ProductSetup.Alexa
{
    public class ChooseAlexaLanguageViewModel : ListArchetypeViewModel
    {
        private readonly Lazy<IBuildTypeManager> _buildTypeManager;
        private RadioGroupViewModel _radioGroupViewModel;

        /// <summary>
        /// Minimum product software version that each language code needs; it is only consulted in
        /// the QA build types, where languages with no entry here are hidden.
        /// </summary>
        private readonly Dictionary<string, Version> _whiteList = new()
        {
            { "de-DE", new Version(5, 0, 7) },
            { "es-ES", new Version(5, 0, 7) },
            { "en-AU", new Version(5, 0, 7) },
            { "en-CA", new Version(5, 0, 7) },
            { "en-GB", new Version(5, 0, 7) },
            { "en-IN", new Version(5, 0, 7) },
            { "en-US", new Version(5, 0, 7) },
            { "fr-FR", new Version(5, 1, 2) },
            { "it-IT", new Version(5, 1, 2) },
        };

        private List<string> _languagesNames = new List<string>();
        private List<ChooseLanguage> _languages = new List<ChooseLanguage>();
        /// <summary>
        /// Holds a display name, not a language code; empty means nothing is preselected or chosen
        /// yet.
        /// </summary>
        private string _selectedLanguage = string.Empty;

        public ChooseAlexaLanguageViewModel(Lazy<IBuildTypeManager> buildTypeManager)
        {
            PageTitle = FeatureResources.ProductSetupChooseAlexaLanguageHeader;
            ListArchetypeType = Core.Models.Enums.ListArchetypeTypesEnum.IconTextAndRadioButtonListWithButtons;
            _buildTypeManager = buildTypeManager;
            FooterViewModel.IsStatic = true;
            FooterViewModel.UsePrimaryButton(FeatureResources.ProductAddedAlexaButtonLabel, new GuardedRelayCommand(OpenVoiceAssistant));
        }

        public RadioGroupViewModel RadioGroupViewModel
        {
            get => _radioGroupViewModel;
            private set => Set(ref _radioGroupViewModel, value);
        }

        public string HeaderText => FeatureResources.ProductSetupChooseAlexaLanguageContentHeader.ReplaceBreakKeywordsWithNewLines();

        private IBuildTypeManager BuildTypeManager => _buildTypeManager.Value;
        private IProduct Product => SetupConductor.Parameters.Product!;

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            RadioGroupViewModel = new RadioGroupViewModel(string.Empty);

            // When settings are being changed the button reads as done; otherwise it keeps the
            // Alexa label already set in the constructor.
            FooterViewModel.Primary.Text = SetupConductor.Parameters.StartType == SetupStartType.ChangeSettings ? FeatureResources.GeneralDone : FeatureResources.ProductAddedAlexaButtonLabel;
            _languages = SetupConductor.Parameters.AvailableVoiceAssistantLanguages ?? new List<ChooseLanguage>();
            _languages = await GetWhiteListedLanguagesAsync(_languages);
            _languagesNames = _languages.Select(x => x.DisplayName).ToList();
            _selectedLanguage = SetupConductor.Parameters.SelectedVoiceAssistantLanguage ?? string.Empty;
            // A stored selection that is not among the filtered languages is cleared, so no radio
            // cell starts checked.
            if (GetSelectedLanguageCode(_selectedLanguage) == null)
            {
                _selectedLanguage = string.Empty;
            }

            foreach (var language in _languagesNames)
            {
                if (language != null)
                {
                    RadioGroupViewModel.Add(new RadioActionCellViewModel(language, language, language.Equals(_selectedLanguage)));
                }
            }

            RadioList = RadioGroupViewModel;
        }

        protected override Task OnDerivedLoadAsync()
        {
            if (RadioGroupViewModel != null)
            {
                // The group only exists after initialization, so the handler is attached here and
                // removed again on unload so that it does not stay subscribed.
                RadioGroupViewModel.RadioSelectionHasChanged += RadioGroup_ValueChanged;
            }

            return base.OnDerivedLoadAsync();
        }

        protected override Task OnDerivedUnloadAsync()
        {
            if (RadioGroupViewModel != null)
            {
                RadioGroupViewModel.RadioSelectionHasChanged -= RadioGroup_ValueChanged;
            }

            return base.OnDerivedUnloadAsync();
        }

        private void OpenVoiceAssistant()
        {
            // Null when no language was picked, and that null is passed on as the chosen language.
            var languageCode = GetSelectedLanguageCode(_selectedLanguage);

            SetupConductor.NextComponentAsync(CreateSkipGoogleParameter(
                skip: false,
                chosenLanguage: languageCode));
        }

        private string? GetSelectedLanguageCode(string selectedLanguage)
        {
            // Matches by display name; SingleOrDefault throws if two languages share the same
            // display name.
            return _languages.SingleOrDefault(l => l.DisplayName == selectedLanguage)?.LanguageCode;
        }

        private async Task<List<ChooseLanguage>> GetWhiteListedLanguagesAsync(List<ChooseLanguage> languages)
        {
            if (BuildTypeManager.CurrentBuildType is BuildTypes.TFVQA or BuildTypes.QA)
            {
                var info = await Product.SoftwareUpdate.GetNewFullSoftwareUpdateInfoIfAnyAsync();
                var currentVersion = info?.CurrentVersion;

                // Example: on software 5.0.9, de-DE (needs 5.0.7) stays while fr-FR (needs 5.1.2)
                // is removed; codes absent from the whitelist are removed too.
                return languages.Where(l =>
                {
                    var lang = l.LanguageCode;
                    return _whiteList.ContainsKey(lang) && currentVersion >= _whiteList[lang];
                }).ToList();
            }

            // Other build types show every language without a version check.
            return languages;
        }

        private void RadioGroup_ValueChanged(object sender, string e)
        {
            // Stores the display name reported by the radio group, which OpenVoiceAssistant later
            // resolves to a language code.
            _selectedLanguage = e;
        }
    }
}
