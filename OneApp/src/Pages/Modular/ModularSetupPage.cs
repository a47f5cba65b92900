/*
 * Builds a setup screen with a body text, an extra explanation and a list of app cards generated
 * from the model's Items. Each card binds its title, asset name and gradient to the item it
 * represents. All cards share the model's ItemSelectedCommand and pass the item itself as the
 * command parameter. The text views are created in the constructor before SetupTextViews fills and
 * arranges them.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.Controls.ViewModels.Base;
using OneApp.Controls.Converters;
using OneApp.PageModels.Modular;

namespace OneApp.Pages.Modular;

internal class ModularSetupPage : ContentArchetype
{
    private ModularSetupPageModel _viewModel;

    private readonly BodyTextView _bodyTextView;
    private readonly DescriptionView _descriptionView;

    public ModularSetupPage(ModularSetupPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        _bodyTextView = new BodyTextView();
        _descriptionView = new DescriptionView();

        SetupTextViews();
    }

    private void SetupTextViews()
    {
        // Children are added in order: body text, then description, then the card list.
        var stackLayout = new StackLayout { Spacing = 0 };
        Container = stackLayout;

        _bodyTextView.Text = _viewModel.BodyText;
        stackLayout.Children.Add(_bodyTextView);

        _descriptionView.Text = _viewModel.AdditionalExplanationText;
        stackLayout.Children.Add(_descriptionView);

        var buttonSectionView = new StackLayout();
        // Items is handed over directly rather than bound, so if the model swaps in another
        // collection the cards stay unchanged.
        BindableLayout.SetItemsSource(buttonSectionView, _viewModel.Items);
        BindableLayout.SetItemTemplate(buttonSectionView, new DataTemplate(CreateAppCard));

        stackLayout.Children.Add(buttonSectionView);
    }

    private AppCard CreateAppCard()
    {
        var appCard = new AppCard();

        // These paths resolve against the item that BindableLayout sets as the card's binding
        // context.
        appCard.SetBinding(AppCard.TextProperty, "Title");
        appCard.SetBinding(AppCard.AssetNameProperty, "AssetName");

        appCard.CardTappedCommand = _viewModel.ItemSelectedCommand;

        // The "." path binds the whole item, so the shared command receives the item whose card
        // was tapped.
        appCard.SetBinding(AppCard.CommandParameterProperty, ".");

        // SetupDone goes through BoolToGradientConverter, so each card's gradient depends on
        // whether that item's setup is done.
        appCard.SetBinding(AppCard.GradientTypeProperty, "SetupDone",
            converter: new BoolToGradientConverter());

        return appCard;
    }
}
