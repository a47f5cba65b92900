/*
 * Lays out a bass management editor as a zero-spacing vertical stack. A command cell for the
 * redirection level comes first, followed by a floating slider for crossover frequency, both taken
 * from the page model.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Sliders;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.ListeningPosition.Edit;

namespace OneApp.Pages.Products.Settings.ListeningPosition.Edit;

internal class ListeningPositionEditBassManagementPage : ContentArchetype
{
    private readonly ListeningPositionEditBassManagementPageModel _pageModel;

    public ListeningPositionEditBassManagementPage(ListeningPositionEditBassManagementPageModel pageModel) : base(pageModel)
    {
        _pageModel = pageModel;

        SetupDesign();
    }

    private void SetupDesign()
    {
        var mainStack = new VerticalStackLayout
        {
            Spacing = 0
        };

        mainStack.Add(new CommandActionCell(_pageModel.RedirectionLevelCell));

        // The slider gets its data only through BindingContext, so its bindings resolve against
        // CrossoverFrequencyCell rather than against the page model.
        mainStack.Add(new FloatingSlider
        {
            BindingContext = _pageModel.CrossoverFrequencyCell
        });

        Container = mainStack;
    }
}
