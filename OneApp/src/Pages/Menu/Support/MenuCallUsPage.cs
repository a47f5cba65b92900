/*
 * Lists call-us entries through the list archetype, fed by MenuCallUsPageModel.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Support;
using System;

namespace OneApp.Pages.Menu.Support
{
    public class MenuCallUsPage : ListArchetype
    {
        public MenuCallUsPage(MenuCallUsPageModel pageModel) : base(pageModel)
        {
        }

        /// <summary>
        /// Supplies MultilineInfoActionCell as the action view type for the list archetype.
        /// </summary>
        public override Type ActionViewType => typeof(MultilineInfoActionCell);
    }
}
