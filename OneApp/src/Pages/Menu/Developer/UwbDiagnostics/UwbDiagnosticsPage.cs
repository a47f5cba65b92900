using Microsoft.Maui.Graphics;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.UwbDiagnostics;

namespace OneApp.Pages.Menu.Developer.UwbDiagnostics;

/// <summary>
/// Builds a UWB diagnostics page in code: a start/stop button pair, a bring-sound-to-me button, an
/// omni/front direction pair, and a list of info items. Button texts and commands are copied from
/// the page model once, while the view is built; they are not bound, so later changes to those
/// properties do not reach the buttons. The info list is a BindableLayout that creates one
/// InfoActionCell per item in UwbItemsViewModel. The assembled stack is assigned to the archetype's
/// Container.
/// </summary>
public class UwbDiagnosticsPage : ContentArchetype
{
    private readonly UwbDiagnosticsPageModel _viewModel;
    
    public UwbDiagnosticsPage(UwbDiagnosticsPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        // InitView reads _viewModel, so the field has to be assigned first.
        InitView();
    }

    private void InitView()
    {
        var startStopButtonsLayout = new StackLayout
        {
            Children =
            {
                new PrimaryButton
                {
                    // A plain assignment rather than a binding, so the button keeps whatever
                    // StartText held at this moment.
                    Text = _viewModel.StartText,
                    Command = _viewModel.StartCommand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                },
                new PrimaryButton
                {
                    Text = _viewModel.StopText,
                    Command = _viewModel.StopCommand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                }
            },
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        
        var bringSoundToMeButton = new PrimaryButton
        {
            Text = _viewModel.BringSoundToMeText,
            Command = _viewModel.BringSoundToMeCommand,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        
        var changeDirectionLayout = new StackLayout
        {
            Children =
            {
                new PrimaryButton
                {
                    Text = _viewModel.OmniText,
                    Command = _viewModel.OmniCommand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                },
                new PrimaryButton
                {
                    Text = _viewModel.FrontText,
                    Command = _viewModel.FrontCommand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                }
            },
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        
        var infoItemsLayout = new StackLayout
        {
            Spacing = 8,
            VerticalOptions = LayoutOptions.Start,
            BackgroundColor = Colors.Azure
        };
        // BindableLayout creates one InfoActionCell per item in the source, with that item as the
        // cell's binding context; if the source is a notifying collection, added or removed items
        // show up in the layout.
        BindableLayout.SetItemTemplate(infoItemsLayout,
            new DataTemplate(typeof(InfoActionCell)));
        BindableLayout.SetItemsSource(infoItemsLayout, _viewModel.UwbItemsViewModel);

        // SharedDimens.Spacing32 separates the four groups, and the 16 side margin matches the
        // inset used by the button rows' fill-and-expand width.
        Container = new StackLayout
        {
            Spacing = SharedDimens.Spacing32,
            Margin = new Thickness(16, 0),
            Children =
            {
                startStopButtonsLayout,
                bringSoundToMeButton,
                changeDirectionLayout,
                infoItemsLayout
            }
        };
    }
}
