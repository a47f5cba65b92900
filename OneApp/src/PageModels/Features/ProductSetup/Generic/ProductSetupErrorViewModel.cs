/*
 * Shows a setup error that the setup conductor has stored in ErrorMessage. On view initialization,
 * the error's title becomes the page title and its subtitle becomes the body text. Its button
 * state decides which footer buttons appear. Each command just invokes the matching action held in
 * that button state, so the buttons do whatever the code that set the error supplied. Debug builds
 * append the software-update monitor's errors to the body. If no error message is set, the page
 * keeps its defaults and no footer buttons are added.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes;
using OneApp.Core.Extensions;
using OneApp.Application.SoftwareUpdate.Monitors;
using FFImageLoading.Helpers;
using OneApp.Logging;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

namespace OneApp.PageModels.Features.ProductSetup.Generic;

public class ProductSetupErrorViewModel : ImageTextArchetypeViewModel
{
	#region Private fields

	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductSetupErrorViewModel));

	#endregion Private fields
	
	#region Properties

	/// <summary>
	/// The back button stays visible, which gives the user a way out even when the error defines no
	/// buttons.
	/// </summary>
	public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Show;

    public RelayCommand PrimaryActionCommand { get; }

    public RelayCommand SeconaryActionCommand { get; }
    
    public ErrorMessageBlock ErrorMessage { get; private set; }

    #endregion Properties

    #region Constructors

    public ProductSetupErrorViewModel()
    {
        PrimaryActionCommand = new RelayCommand(PrimaryAction);
        SeconaryActionCommand = new RelayCommand(SecondaryAction);
        FooterViewModel.UseContainer = true;
    }

    #endregion Constructors

    #region Callbacks

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        ErrorMessage = SetupConductor.ErrorMessage;

        if (ErrorMessage != null)
        {
            PageTitle = ErrorMessage.Title;
            FormattedText = new FormattedText(ErrorMessage.Subtitle);
            
            if (StaticBuildTypeManager.CurrentBuildType == BuildTypes.Debug)
            {
                StringBuilder sb = new StringBuilder().AppendLine(ErrorMessage.Subtitle);
                // Debug builds replace the plain subtitle with the subtitle followed by the
                // formatted software-update errors. sb and log refer to the same builder, because
                // AppendLine returns it.
                StringBuilder log = sb.AppendLine(SoftwareUpdateDeveloperInfoHelper.GetErrorsAsFormattedText(ServiceHelper.GetService<ISoftwareUpdateMonitor>()));
                FormattedText = new FormattedText(log.ToString());
            }

            // A button is added only when its title is non-empty, so a button state that has only
            // a primary title yields a single footer button.
            if (!string.IsNullOrEmpty(ErrorMessage?.ButtonState?.SecondaryButtonTitle))
            {
                FooterViewModel.UseSecondaryButton(ErrorMessage.ButtonState.SecondaryButtonTitle, SeconaryActionCommand);
            }

            if (!string.IsNullOrEmpty(ErrorMessage?.ButtonState?.PrimaryButtonTitle))
            {
                FooterViewModel.UsePrimaryButton(ErrorMessage.ButtonState.PrimaryButtonTitle, PrimaryActionCommand);
            }

            // The log line is written for every non-null error message, in any build type.
            _logger.Info($"Error information: {ErrorMessage?.ToLogString()}");
        }

        return base.OnViewInitializedAsync(parameters);
    }

    #endregion Callbacks

    #region Command methods

    private void PrimaryAction()
    {
        // When ErrorMessage is null, nothing is invoked.
        ErrorMessage?.ButtonState.PrimaryAction.Invoke();
    }

    private void SecondaryAction()
    {
        ErrorMessage?.ButtonState.SecondaryAction.Invoke();
    }

    #endregion Command methods
}
