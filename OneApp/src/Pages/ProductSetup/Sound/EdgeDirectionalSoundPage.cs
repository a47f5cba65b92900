/*
 * Works the same way as the placement page: a ListArchetype that renders its actions as radio
 * cells and puts one body text in the header. Here the header text is bound by name to BodyLabel.
 */
using System;
using CommunityToolkit.Maui;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.JalnoroEdge;
using Microsoft.Maui.Controls;
using OneApp.Controls;

namespace OneApp.Pages.ProductSetup.Sound;

public class EdgeDirectionalSoundPage : ListArchetype
{
    private EdgeDirectionalSoundViewModel _viewModel;

    private BodyTextView _bodyTextView = new BodyTextView();

    public EdgeDirectionalSoundPage(EdgeDirectionalSoundViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        GenerateDesign();
    }

    /// <summary>
    /// Every list action is drawn as a radio cell, so the rows behave as one-of-many choices.
    /// </summary>
    public override Type ActionViewType => typeof(RadioActionCell);

    private void GenerateDesign()
    {
        _bodyTextView = new BodyTextView();
        AddToHeader(_bodyTextView);
        _bodyTextView.SetBinding(BodyTextView.TextProperty, nameof(EdgeDirectionalSoundViewModel.BodyLabel));
    }
}
