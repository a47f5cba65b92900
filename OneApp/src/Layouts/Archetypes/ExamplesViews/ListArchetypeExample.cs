/*
 * Fills the list example's header. For the TitleWithHeader type it adds an info cell first, then
 * in every case a body text view bound to the view model's body text.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes.ExamplesViewModels;

namespace OneApp.Layouts.Archetypes.ExamplesViews;

/// <summary>
/// This class is a usage example only. It uses the "ListArchetype" example view model.
/// </summary>
public class ListArchetypeExample : ListArchetype
{
    public ListArchetypeExample(ListArchetypeExampleViewModel viewModel)
        : base(viewModel)
    {
        // This branch is taken for the example view model, because its constructor sets
        // TitleWithHeader.
        if(viewModel.ListArchetypeType == ListArchetypeTypesEnum.TitleWithHeader)
        {
            var infoActionCell = new InfoActionCell()
            {
                BindingContext = new OneApp.Controls.ViewModels.ListItems.ActionCell.InfoActionCellViewModel("More header"),
            };
            AddToHeader(infoActionCell);
        }


        // This view is bound to BodyTextVM, and it is added whatever the list type is.
        var listArchetypeHeader = new BodyTextView(viewModel.BodyTextVM);

        AddToHeader(listArchetypeHeader);
    }
}
