/*
 * Builds a developer diagnostics screen from its view model as a scrolling column: an intro line,
 * the product thumbnail, a two-column grid of left and right sensor tiles, and three command
 * buttons. The whole view tree is created in SetupUI, which runs when the page becomes loaded and
 * visible rather than in the constructor. The tile view models, product and commands are therefore
 * read from the view model at that moment.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Images;
using OneApp.PageModels.Products.Settings.Developer;
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Tiles;
using Unfinished;

namespace OneApp.Pages.Products.Settings.Developer;

public class SyrotecDiagnosticsPage : BasePage
{
    /// <summary>
    /// Kept so SetupUI can read the tiles, product and commands after construction; the same
    /// instance is also handed to the base page.
    /// </summary>
    private readonly SyrotecDiagnosticsPageViewModel _viewModel;

    public SyrotecDiagnosticsPage(SyrotecDiagnosticsPageViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
    }

    /// <summary>
    /// Each run of SetupUI builds a fresh tree and replaces Content, so earlier views are discarded
    /// rather than reused. The content is already assigned when the base implementation runs.
    /// </summary>
    protected override void OnViewLoadedAndVisible()
    {
        SetupUI();

        base.OnViewLoadedAndVisible();
    }

    private void SetupUI()
    {
        var content = new StackLayout
        {
            Margin = new Thickness(0, SharedDimens.Spacing2, 0, 0)
        };

        // The stack is filled after this assignment, which works because children are added to the
        // same instance the ScrollView already holds.
        Content = new ScrollView
        {
            Content = content
        };

        var bodyText = new BodyTextView
        {
            Text = "Advanced diagnostics to help troubleshoot".DoNotTranslate()
        };

        content.Children.Add(bodyText);

        // SyrotecProduct may be null. The null-conditional then passes null ProductInfo to the
        // image instead of throwing.
        var productView = new CustomImage
        {
            ProductInfo = _viewModel.SyrotecProduct?.ProductInfo,
            ProductImage = ProductImageType.Thumbnail,
            Aspect = Aspect.AspectFit
        };

        content.Children.Add(productView);

        // Two Star columns split the width equally between left and right. Three Auto rows size to
        // their content: row 0 holds the labels, row 1 the wear sensor tiles and row 2 the force
        // sensor tiles. Thickness(Spacing16, 0) puts Spacing16 on the left and right and 0 on the
        // top and bottom.
        var grid = new Grid
        {
            Margin = new Thickness(SharedDimens.Spacing16, 0),
            ColumnDefinitions = new ColumnDefinitionCollection()
            {
                new()
                {
                    Width = GridLength.Star
                },

                new()
                {
                    Width = GridLength.Star
                },
            },
            RowDefinitions = new RowDefinitionCollection()
            {
                new()
                {
                    Height = GridLength.Auto
                },

                new()
                {
                    Height = GridLength.Auto
                },

                new()
                {
                    Height = GridLength.Auto
                }
            }
        };

        content.Children.Add(grid);

        var leftBud = new B21Label
        {
            Text = FeatureResources.GenericLeft,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            HorizontalTextAlignment = TextAlignment.Center,
        };

        var rightBud = new B21Label
        {
            Text = FeatureResources.GenericRight,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            HorizontalTextAlignment = TextAlignment.Center,
        };

        // Column and row are attached properties, so setting them after Add still places the view.
        // A view left without them defaults to column 0, row 0.
        grid.Children.Add(leftBud);
        Grid.SetColumn (leftBud, 0);
        Grid.SetRow(leftBud, 0);

        grid.Children.Add(rightBud);
        Grid.SetColumn(rightBud, 1);
        Grid.SetRow(rightBud, 0);

        // Column 0 takes the left-side tile models and column 1 the right-side ones, matching the
        // labels in row 0.
        var wearSensorLeft = new DiagnosticsTile(_viewModel.LeftWearSensorTileVM);

        grid.Children.Add(wearSensorLeft);
        Grid.SetColumn(wearSensorLeft, 0);
        Grid.SetRow(wearSensorLeft, 1);

        var wearSensorRight = new DiagnosticsTile(_viewModel.RightWearSensorTileVM);

        grid.Children.Add(wearSensorRight);
        Grid.SetColumn(wearSensorRight, 1);
        Grid.SetRow(wearSensorRight, 1);

        var forceSensorLeft = new DiagnosticsTile(_viewModel.LeftForceSensorTileVM);

        grid.Children.Add(forceSensorLeft);
        Grid.SetColumn(forceSensorLeft, 0);
        Grid.SetRow(forceSensorLeft, 2);

        var forceSensorRight = new DiagnosticsTile(_viewModel.RightForceSensorTileVM);

        grid.Children.Add(forceSensorRight);
        Grid.SetColumn(forceSensorRight, 1);
        Grid.SetRow(forceSensorRight, 2);

        var logButton = new SecondaryButton
        {
            Text = "Activity log".DoNotTranslate(),
            Command = _viewModel.OpenActivityLogCommand
        };

        content.Children.Add(logButton);

        var wakeCountButton = new SecondaryButton
        {
            Text = "Wake count".DoNotTranslate(),
            Command = _viewModel.ShowWakeCounterCommand
        };

        content.Children.Add(wakeCountButton);

        // This button uses the smaller style and takes its text from FeatureResources, unlike the
        // two buttons above.
        var resetButton = new SmallSecondaryButton
        {
            Text = FeatureResources.DiagnosticsResetFactorySettings,
            Command = _viewModel.FactoryResetCommand
        };

        content.Children.Add(resetButton);
    }
}
