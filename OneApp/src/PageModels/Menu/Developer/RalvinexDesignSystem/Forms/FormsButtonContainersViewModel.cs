/*
 * Content archetype page that shows footer button containers. The constructor creates one command,
 * binds it to both the hero and the secondary footer buttons, and then makes the footer static.
 * The command's action is empty, so pressing either button has no effect.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsButtonContainersViewModel : ContentArchetypeViewModel
{
    public FormsButtonContainersViewModel()
    {
        PageTitle = "Button containers";
        SomeCommand = new RelayCommand(SomeCommandAction);
        
        FooterViewModel.UseHeroButton("Hero text", SomeCommand);
        FooterViewModel.UseSecondaryButton("Secondary text", SomeCommand);
        
        FooterViewModel.IsStatic = true;
    }

    public RelayCommand SomeCommand { get; }

    private void SomeCommandAction()
    {
    }
}
