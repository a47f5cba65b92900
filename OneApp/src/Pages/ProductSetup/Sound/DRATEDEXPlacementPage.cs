/*
 * A list-style setup page whose actions are drawn as radio cells, with a single body text in the
 * header. The constructor stores the view model and passes it to the ListArchetype base. It then
 * builds the header, whose text is bound by name to the view model's BodyText, so the text follows
 * that property rather than being copied once.
 */
using System;
using CommunityToolkit.Maui;
using FFImageLoading.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Sound;
using Microsoft.Maui.Controls;
using OneApp.Controls;

namespace OneApp.Pages.ProductSetup.Sound
{
    public class DRATEDEXPlacementPage : ListArchetype
    {
        private readonly DRATEDEXPlacementViewModel _viewModel;
        private BodyTextView _bodyTextView;

        public DRATEDEXPlacementPage(DRATEDEXPlacementViewModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;
            GenerateDesign();
        }

        /// <summary>
        /// The base uses this type to render each list action, which makes every row a radio
        /// choice.
        /// </summary>
        public override Type ActionViewType => typeof(RadioActionCell);

        private void GenerateDesign()
        {
            _bodyTextView = new BodyTextView();
            AddToHeader(_bodyTextView);
            _bodyTextView.SetBinding(BodyTextView.TextProperty, nameof(DRATEDEXPlacementViewModel.BodyText));
        }
    }
}
