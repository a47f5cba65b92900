/*
 * Base page model for product setup screens. It resolves the setup conductor, dialog, navigation
 * and app-loader services, and it decides what the back action does. ShowExitWarningDialogAsync
 * chooses between plain navigation back, stepping back through the conductor, skipping the current
 * phase, or exiting the flow, with a confirmation prompt in some cases. Load and unload are sealed
 * and forward to OnDerivedLoadAsync and OnDerivedUnloadAsync.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Strings;
using ILogger = OneApp.Logging.ILogger;

namespace OneApp.Layouts.Archetypes.Base
{
    public abstract class SetupBindableViewModelBase : PageViewModelBase
    {
        protected static readonly ILogger _logger = LoggerFactory.CreateLogger("SetupBindableViewModelBase");
        private readonly IProductSetupConductor _setupConductor;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        private readonly IAppLoader _appLoader;

        protected SetupBindableViewModelBase()
        {
            _setupConductor = ServiceHelper.GetService<IProductSetupConductor>();
            _dialogService = ServiceHelper.GetService<IDialogService>();
            _navigationService = ServiceHelper.GetService<INavigationService>();
            _appLoader = ServiceHelper.GetService<IAppLoader>();

            // This virtual property is read inside the base constructor, so an override runs
            // before the derived constructor body and must not rely on derived fields.
            if (InterceptsAppLoaderMessages)
            {
                _appLoader.SetLoadingState(PageLoadingState.Stop(), GetType().Name);
            }
        }

        public virtual bool InterceptsAppLoaderMessages => false;

        public virtual bool ShouldShowExitMessage => false;
        
        public IProductSetupConductor SetupConductor => _setupConductor;
    
        public virtual bool ShouldAlignSetup => true;
        
        
        public async Task ShowExitWarningDialogAsync()
        {
            // With no conductor or no parameters the page just goes back one step; the later
            // branches depend on Parameters being set.
            if (_setupConductor?.Parameters == null)
            {
                _navigationService.GoBack();
                return;
            }
            
            // When the conductor has no previous step, PreviousStep has already started exiting
            // the flow, so no navigation happens here.
            if (BackButtonType == BackButtonTypesEnum.Default || BackButtonType == BackButtonTypesEnum.MoveToPinPad)
            {
                (bool didMove, int numberOfStepsBack) = PreviousStep();

                if (didMove)
                {
                    _navigationService.GoBack(numberOfStepsBack);
                }

                return;
            }

            if (BackButtonType == BackButtonTypesEnum.Skip)
            {
                // OnExitSetup runs before the phase skip is awaited.
                OnExitSetup();
                await _setupConductor.SkipCurrentPhaseAsync();
                return;
            }

            // When true, only OnExitSetup runs: there is no prompt and the flow is not exited.
            if (ShouldShowExitMessage)
            {
                OnExitSetup();
                return;
            }

            var shouldExit = false;
            // Demo setups exit without asking. Troubleshooting uses the generic cancel question,
            // and all other start types use the setup exit message.
            if (_setupConductor.Parameters.StartType == SetupStartType.Demo)
            {
                shouldExit = true;
            }
            else
            {
                string text = SetupConductor.Parameters.StartType != SetupStartType.Troubleshooting
                    ? FeatureResources.ProductSetupExitSetupPromptMessage
                    : FeatureResources.GeneralAreYouSureYouWantToCancel;

                shouldExit = await _dialogService.ShowPromptAsync(text, FeatureResources.ProductSetupExitSetupPromptTitle, FeatureResources.GeneralYes, FeatureResources.GeneralNo);
            }
            
            if (shouldExit)
            {
                OnExitSetup();
                // Records, before the exit starts, that the flow was left before a product was
                // known.
                if (_setupConductor.Parameters.Product == null)
                {
                    _setupConductor.Parameters.SetupExitedWhileSearchingForProduct = true;
                }

                await _setupConductor.ExitSetupFlowAsync();
            }
        }
        
        public (bool canGoBack, int numberOfStepsBack) PreviousStep()
        {
            var (goingBack, numberOfStepsBack) = _setupConductor.GoBackToPreviousNavigationComponent();
            if (!goingBack)
            {
                // The exit is started without awaiting it. The caller still gets false and does
                // not navigate, and failures of that task are not observed here.
                _ = _setupConductor.ExitSetupFlowAsync();
            }

            return (goingBack, numberOfStepsBack);
        }

        protected virtual void OnExitSetup()
        {
        }

        protected sealed override async Task OnLoadAsync()
        {
            await OnDerivedLoadAsync();
        }

        /// <summary>
        /// This is called by OnLoad which sleaves the base-implementation, thus this one should be preferred.
        /// </summary>
        protected virtual Task OnDerivedLoadAsync() => Task.CompletedTask;
        
        protected sealed override async Task OnUnloadAsync()
        {
            await OnDerivedUnloadAsync();
        }

        /// <summary>
        /// This is called by OnUnLoad which sleaves the base-implementation, thus this one should be preferred.
        /// </summary>
        protected virtual Task OnDerivedUnloadAsync() => Task.CompletedTask;

        protected override void PageLoadingStateChanged(object sender, PageLoadingState loadingState)
        {
            base.PageLoadingStateChanged(sender, loadingState);
            // This only logs when the page starts loading while the app loader is already loading;
            // the state change itself goes ahead.
            if (_appLoader.IsLoading && loadingState.IsLoading)
            {
                _logger.Info("Trying to load on page, while masterview isLoading");
            }
        }
    }
}
