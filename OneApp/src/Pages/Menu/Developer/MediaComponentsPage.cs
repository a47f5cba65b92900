/*
 * Developer page for media components whose constructor only passes the view model to BasePage and
 * adds no content of its own.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Views;
using FFImageLoading.Maui;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.PageModels.Menu.Developer;

namespace OneApp.Pages.Menu.Developer;

public class MediaComponentsPage : BasePage
{
    public MediaComponentsPage(MediaComponentsPageViewModel viewModel) : base(viewModel)
    {
    }
}
