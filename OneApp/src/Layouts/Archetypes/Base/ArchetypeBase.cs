/*
 * Lays out a page as a two-row grid. The star-sized first row holds a big title label above a host
 * for the caller's Container view. The auto-sized second row holds a sticky footer of buttons
 * driven by the view model's FooterViewModel. SetupDesign must run before
 * SetButtonFooterFromViewModel, because the footer goes into the grid that SetupDesign creates and
 * assigns as Content. An optional FullScreenView spans both rows and sits on top of the rest.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.Labels;
using OneApp.Pages;
using CommunityToolkit.Mvvm.Input;

namespace OneApp.Layouts.Archetypes.Base;

public class ArchetypeBase : BasePage
{
    private ArchetypeBaseModel _viewModel;
    private View _fullScreenView;

    /// <summary>
    /// A value set here reaches the screen only through OnPropertyChanged, which copies it into
    /// _baseContentView. The default ContentView is never copied there, so the content host stays
    /// empty until Container is assigned.
    /// </summary>
    public readonly BindableProperty ContainerProperty = BindableProperty.Create(
        nameof(Container),
        typeof(View),
        typeof(ContentArchetypeBase),
        new ContentView());

    private Grid _container = new Grid();
    private Grid _baseContainer = new Grid();
    private ContentView _baseContentView = new ContentView();
    private ContentView _stickyContent = new ContentView();
    private H2Label _titleText = new H2Label(){AutoSizeToFit = true};

    public ArchetypeBase(ArchetypeBaseModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        SetupDesign();
        SetupBindings();
        SetButtonFooterFromViewModel();
    }

    public View Container
    {
        get => (View)GetValue(ContainerProperty);
        set => SetValue(ContainerProperty, value);
    }

    public View FullScreenView
    {
        get => _fullScreenView;
        // Removing the previous view first keeps at most one full-screen view in the grid, and
        // assigning null just clears it. A row span of 2 covers both the content and footer rows,
        // and because the view is added after them it is drawn above both.
        set
        {
            RemoveFullScreenView();

            if (value is not null)
            {
                Grid.SetRowSpan(value, 2);
                _container.Children.Add(value);
                _fullScreenView = value;
            }
        }
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);

        // Pushes content below the status area and navigation bar and above the bottom inset. For
        // example, a top inset of 47 and a bar height of 44 give a top margin of 91, with no side
        // margins.
        _container.Margin = new Thickness(0.0, safeAreaInsets.Top + navigationBarHeight, 0.0, safeAreaInsets.Bottom);
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(Container))
        {
            _baseContentView.Content = Container;
        }
    }

    private void RemoveFullScreenView()
    {
        if (_fullScreenView is not null)
        {
            _container.Children.Remove(_fullScreenView);
            _fullScreenView = null;
        }
    }

    private void SetupDesign()
    {
        _container.RowDefinitions = new RowDefinitionCollection()
        {
            new RowDefinition() { Height = GridLength.Star },
            new RowDefinition() { Height = GridLength.Auto}
        };

        _baseContentView.VerticalOptions = LayoutOptions.Fill;

        _titleText.Margin = new Thickness(16, 0, 16, 16);
        _baseContainer.AddRowDefinition(new RowDefinition(GridLength.Auto));
        _baseContainer.AddRowDefinition(new RowDefinition(GridLength.Star));
        _baseContainer.VerticalOptions = LayoutOptions.Fill;

        _baseContainer.AddWithSpan(_titleText, 0, 0, 1, 1);
        _baseContainer.AddWithSpan(_baseContentView, 1, 0, 1, 1);

        _container.AddWithSpan(_baseContainer, 0, 0, 1, 1);
        Content = _container;
    }

    /// <summary>
    /// These bindings resolve against the page's binding context, so they need OriginalTitle and
    /// BigTitleVisible there. When BigTitleVisible is false the label is hidden and the title shows
    /// as the page title instead.
    /// </summary>
    private void SetupBindings()
    {
        _titleText.SetBinding(Label.TextProperty, new Binding(nameof(ArchetypeBaseModel.OriginalTitle), BindingMode.OneWay));
        _titleText.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(ArchetypeBaseModel.BigTitleVisible), BindingMode.OneWay));
    }

    private void SetButtonFooterFromViewModel()
    {
        _stickyContent.VerticalOptions = LayoutOptions.End;
        _container.AddWithSpan(_stickyContent, 1, 0, 1, 1);
        var stickyButtonContainer = new StickyButtonContainer();

        // The footer's visibility changes only when this command runs, reading UseContainer at
        // that moment; until then the footer stays visible.
        _viewModel.FooterViewModel.UseContainerCommand = new RelayCommand(CheckIfContainerIsShown);
        stickyButtonContainer.SetBindingsForContainer(_viewModel.FooterViewModel);

        _stickyContent.Content = stickyButtonContainer;
    }

    private void CheckIfContainerIsShown()
    {
        _stickyContent.IsVisible = _viewModel.FooterViewModel.UseContainer;
    }
}
