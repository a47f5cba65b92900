/*
 * Gesture-locking list page: the constructor adds only a section header, and the row view type is
 * given to the ListArchetype base through ActionViewType.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductControl.GestureCustomisation;
using OneApp.Strings;

namespace OneApp.Pages.ProductControl.GestureCustomisation
{
    public class GestureLockingPage : ListArchetype
    {
        public GestureLockingPage(GestureLockingViewModel viewModel) : base(viewModel)
        {
            var sectionHeader = new SectionHeaderView
            {
                Title = FeatureResources.GeneralEnableOrDisableHeadsetGestureControls
            };
            AddToHeader(sectionHeader);
        }

        /// <summary>
        /// Returns a Type rather than an instance, and GestureCustomisationCell is the only row
        /// view type this page names.
        /// </summary>
        public override System.Type ActionViewType { get => typeof(GestureCustomisationCell); }
    }
}
