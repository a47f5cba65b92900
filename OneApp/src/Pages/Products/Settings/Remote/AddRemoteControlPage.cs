/*
 * Builds a page of three remote-control sections stacked vertically, each a grid with a grey
 * header, an optional spinner, an optional fixed description and an optional body label bound by
 * path. The constructor hands the page model to the base class and then builds the layout and
 * assigns it to Container. CreateRemoteContainer makes every section: a non-empty description or
 * body string adds its label, and an empty one leaves that row without a label.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.Remote;
using OneApp.Strings;
using OneApp.Styles;

namespace OneApp.Pages.Products.Settings.Remote;

public class AddRemoteControlPage : ContentArchetype
{
    readonly AddRemoteControlPageModel _viewModel;

    public AddRemoteControlPage(AddRemoteControlPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        InitializePairingView();
    }

    void InitializePairingView()
    {
        var container = new StackLayout
        {
            Spacing = SharedDimens.Spacing32,
        };
        // BelsaBex block: description, body bound to BelsabexBody, and a spinner.
        container.Add(CreateRemoteContainer(FeatureResources.RemoteControlsBelsabexTitle,
            FeatureResources.RemoteControlsBelsabexDescription, "BelsabexBody"));
        // This section passes an empty body path, so it shows only its title, description and
        // spinner, because showProgress takes its default of true.
        container.Add(CreateRemoteContainer(FeatureResources.RemoteControlsEssenceTitle,
            FeatureResources.RemoteControlsEssenceBody, string.Empty));
        // This section has no description and no spinner and shows only its title and the text
        // bound to HaloBody.
        container.Add(CreateRemoteContainer(FeatureResources.RemoteControlsHaloTitle, string.Empty, "HaloBody",
            false));

        Container = container;
    }

    /// <summary>
    /// Two columns hold the title, which takes the remaining width, and the loader, which is sized
    /// to its 24-pixel content. Three auto-height rows hold the title, the description and the
    /// body, and a label is added to a row only when its string is non-empty.
    /// </summary>
    Grid CreateRemoteContainer(string header, string description, string body, bool showProgress = true)
    {
        var remoteContainer = new Grid
        {
            Margin = new Thickness(16, 0),
            RowSpacing = 8,
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition
                {
                    Width = GridLength.Star
                },
                new ColumnDefinition
                {
                    Width = GridLength.Auto
                }
            },
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition
                {
                    Height = GridLength.Auto
                },
                new RowDefinition
                {
                    Height = GridLength.Auto
                },
                new RowDefinition
                {
                    Height = GridLength.Auto
                }
            }
        };
        
        var remoteTitle = new H4Label
        {
            Text = header,
            TextColor = RalvinexColors.MetaGrey
        };
        // No row or column is set here, so the title lands in row 0, column 0.
        remoteContainer.Add(remoteTitle);

        if (showProgress)
        {
            var pairingLoader = new Controls.Views.General.AppAnimationView()
            {
                WidthRequest = 24,
                HeightRequest = 24,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                RepeatMode = MPowerKit.Lottie.RepeatMode.Infinite,
                AnimationType = Core.Models.Animation.LottieAnimationTypes.Loader
            };
            // This puts the loader in column 1 of row 0, right-aligned beside the title.
            Grid.SetColumn(pairingLoader, 1);
            remoteContainer.Add(pairingLoader);
        }

        if (!string.IsNullOrEmpty(description))
        {
            var remoteDescription = new B31Label
            {
                Text = description,
                LineBreakMode = LineBreakMode.WordWrap,
                MaxLines = -1
            };
            Grid.SetRow(remoteDescription, 1);
            remoteContainer.Add(remoteDescription);
            // Spanning both columns lets the description use the full width under both the title
            // and the loader.
            Grid.SetColumnSpan(remoteDescription, 2);
        }

        if (!string.IsNullOrEmpty(body))
        {
            var remoteBody = new B21Label();
            // Here body is a binding path rather than display text: "HaloBody" is resolved against
            // the page's binding context.
            remoteBody.SetBinding(Label.TextProperty, body);
            remoteBody.LineBreakMode = LineBreakMode.WordWrap;
            remoteBody.MaxLines = -1;
            Grid.SetRow(remoteBody, 2);
            remoteContainer.Add(remoteBody);
            Grid.SetColumnSpan(remoteBody, 2);
        }

        return remoteContainer;
    }
}
