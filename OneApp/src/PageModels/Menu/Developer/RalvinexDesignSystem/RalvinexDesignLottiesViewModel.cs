/*
 * Exposes every LottieAnimationTypes value so the page can list each available Lottie animation.
 */
using OneApp.Core.Models.Animation;
using OneApp.Layouts.Archetypes.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Models.Enums;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;

public class RalvinexDesignLottiesViewModel : ContentArchetypeViewModel
{
    #region Private variables

    private IEnumerable<LottieAnimationTypes> _lotties;

    #endregion Private variables

    #region Constructor

    public RalvinexDesignLottiesViewModel()
    {
        PageTitle = "Lotties";

        // Cast is deferred, so each read of Lotties enumerates the value array again.
        _lotties = Enum.GetValues(typeof(LottieAnimationTypes)).Cast<LottieAnimationTypes>();
    }
    #endregion Constructor

    #region ViewModel properties

    public IEnumerable<LottieAnimationTypes> Lotties => _lotties;

    #endregion ViewModel properties

}
