/*
 * Content archetype page titled "Buttons" that exposes fixed label strings, one for each button
 * style, size and disabled variant. Each getter returns a constant, so the labels never change at
 * run time.
 */
using OneApp.Core.Interfaces;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsButtonsViewModel : ContentArchetypeViewModel
{
    public FormsButtonsViewModel()
    {
        PageTitle = "Buttons";
    }

    public string HeroButtonText => "Hero button";
    public string SmallHeroButtonText => "Button text";
    public string PrimaryButtonText => "Primary button";
    public string DestructiveButtonText =>  "Destructive button text";
    public string SmallPrimaryButtonText => "Small Primary button";
    public string SecondaryButtonText => "Secondary button";
    public string SmallSecondaryButtonText => "Small Secondary button";
    /// <summary>
    /// The disabled labels only name the state; nothing in this class disables a button.
    /// </summary>
    public string HeroDisabledButtonText => "Hero Disable button";
    public string PrimaryDisabledButtonText => "Primary Disable button";
    public string SecondaryDisabledButtonText => "Secondary Disable button";
    public string DestructiveDisabledButtonText => "Destructive Disable button";
}
