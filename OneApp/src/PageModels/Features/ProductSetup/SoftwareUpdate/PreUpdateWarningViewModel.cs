/*
 * Shows a page of precautions before a software update, built as bullet text with the product's
 * display name inserted into two of the items. The primary button runs Next, which advances the
 * setup conductor under a loading scope. An interlocked flag lets only one navigation run at a
 * time.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Models.Images;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Common.Text;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.Utilities.Messaging;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;

public class PreUpdateWarningViewModel : ImageTextArchetypeViewModel
{
    #region Constructor

    public PreUpdateWarningViewModel()
    {
        PageTitle = FeatureResources.PageTitleSoftwareUpdate;
        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(FeatureResources.PreUpdateConfirmButton, new RelayCommand(Next));
    }

    #endregion

    #region Properties

    private BulletMessageBlock _bulletMessage;

    public BulletMessageBlock BulletMessage
    {
        get => _bulletMessage;
        private set => Set(ref _bulletMessage, value);
    }
    #endregion

    #region Methods

    #region Overrides

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        ProductInfo = SetupConductor?.Parameters?.ProductInfo;
        // The display name is null when the factory finds no type for the product info, and that
        // null is passed to SafeFormat below.
        var productName = ProductTypeFactory.GetByProductInfo(ProductInfo)?.DisplayName;

        FormattedText = new FormattedText(FeatureResources.PreUpdatePleaseTitle)
            .AddEmptyLine()
            .AddBullet(FeatureResources.PreUpdateBulletLeaveApp)
            .AddBullet(FeatureResources.PreUpdateBulletStreaming.SafeFormat(productName))
            .AddBullet(FeatureResources.PreUpdateBulletTurningOff.SafeFormat(productName));
        return base.OnViewInitializedAsync(parameters);
    }

    #endregion

    #region Actions

    /// <summary>
    /// 0 means idle and 1 means a navigation is in progress.
    /// </summary>
    private int _nextLock;

    private async void Next()
    {
        // Exchange sets the flag to 1 and returns the old value. Only a tap that finds 0 proceeds;
        // repeated taps during navigation see 1 and do nothing.
        if (Interlocked.Exchange(ref _nextLock, 1) == 0)
        {
            using (PageLoader.CreateLoadingScope())
            {
                await SetupConductor.NextComponentAsync();
                // The flag is reset after navigation finishes, so a later tap can navigate again.
                _nextLock = 0;
            }
        }
    }
    #endregion
    #endregion
}
