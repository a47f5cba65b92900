/*
 * Builds a list page whose body is one grid: a collection view and a loading overlay share the
 * upper rows, a blur covers the top bar row, and a shadow strip with sticky bottom content can
 * fill the last two rows. The constructor optionally creates a big title, builds the grid and
 * templates, installs the footer the view model describes, then binds the items source to the list
 * chosen by the archetype type. Later safe-area and navigation-bar reports re-pad the header,
 * footer and bottom content, and scrolling drives the view model's big-title flag. Subclasses hook
 * in through virtual cell factories and the loading and unloading callbacks.
 */
using System;
using MPowerKit.Lottie;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.StyleSheets;
using Microsoft.Maui.Graphics;
using OneApp.Controls.AppControls;
using OneApp.Controls.Common;
using OneApp.Controls.Extensions;
using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.ActionCell;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Enums;
using OneApp.Pages;
using OneApp.Styles;
using OneApp.Logging;
using OneApp.Layouts.Archetypes.Elements;
using Point = Microsoft.Maui.Graphics.Point;

namespace OneApp.Layouts.Archetypes;

public abstract class ListArchetype<TActionCell> : BasePage where TActionCell : OneApp.Core.Models.ViewModelBase
{
    /// <summary>
    /// Shared by every page instance and handed to the cell factory in CreateViewCell.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ListArchetype");

    /// <summary>
    /// Used both as the shadow view's height and as the height of the grid row reserved for it, so
    /// the two stay equal.
    /// </summary>
    private const int ShadowHeight = 10;

    private readonly ListArchetypeViewModel<TActionCell> _pageModel;

    private readonly DisabledCollectionView _collectionView = new(); //to avoid entire-viewport swipe
    private readonly ContentView _topContainer = new();
    private readonly H2Label? _titleText;
    private readonly StackLayout _topContainerStack = new();
    /// <summary>
    /// First grid row; it stays at its default height until OnAdjustSafeLayoutIfNeeded sizes it to
    /// the top inset plus the navigation bar.
    /// </summary>
    private readonly RowDefinition _topBarRowDefinition = new();

    private readonly ContentView _bottomContent = new();

    private ContentView? _bottomShadowView;

    private Thickness _safeArea = new(0);

    /// <summary>
    /// Null until the first safe-area report, so that first call never takes the early return.
    /// </summary>
    private double? _navigationBarHeight;

    protected Grid PageContainerGrid { get; } = new();

    /// <summary>
    /// Order matters: the title must exist before GenerateDesign puts it in the header, and the
    /// footer is installed after the grid rows exist. GenerateDesign reads the virtual
    /// ActionViewType and UseCreateCellOverride here, before any subclass constructor body runs, so
    /// overrides must not depend on subclass fields.
    /// </summary>
    public ListArchetype(ListArchetypeViewModel<TActionCell> pageModel) : base(pageModel)
    {
        _pageModel = pageModel;

        if (_pageModel.UseBigTitle)
        {
            _titleText = CreateTitleLabel();
        }
        else
        {
            // Without a big title the flag is forced off, and the scroll handler never changes it
            // because _titleText stays null.
            _pageModel.BigTitleVisible = false;
        }

        GenerateDesign();
        SetButtonFooterFromViewModel();
        SetupBindings();
    }

    public virtual Type ActionViewType => typeof(ActionCellDataTemplateSelector);
    public virtual bool UseCreateCellOverride => false;

    public View BottomContent
    {
        set => SetBottomContent(value);
    }

    protected CollectionView CollectionView => _collectionView;

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        // Differences under 0.3 count as no change, so a report of 47.2 after 47.0 returns without
        // touching the layout.
        if (_navigationBarHeight.HasValue &&
            Math.Abs(_navigationBarHeight.Value - navigationBarHeight) < 0.3 &&
            Math.Abs(_safeArea.Top - safeAreaInsets.Top) < 0.3 &&
            Math.Abs(_safeArea.Bottom - safeAreaInsets.Bottom) < 0.3 &&
            Math.Abs(_safeArea.Left - safeAreaInsets.Left) < 0.3 &&
            Math.Abs(_safeArea.Right - safeAreaInsets.Right) < 0.3)
        {
            return;
        }

        _safeArea = safeAreaInsets;
        _navigationBarHeight = navigationBarHeight;
        _topContainer.Padding = new Thickness(0, _safeArea.Top + navigationBarHeight, 0, 0);

        // With no footer yet, an empty view of bottom-inset height keeps the last item clear of
        // the inset; a footer that is a ContentView gets the inset as bottom padding instead.
        if (_collectionView.Footer == null)
        {
            _collectionView.Footer = new ContentView { HeightRequest = _safeArea.Bottom };
        }
        else if (_collectionView.Footer is ContentView view)
        {
            view.Padding = new Thickness(0, 0, 0, _safeArea.Bottom);
        }

        _bottomContent.Margin = new Thickness(0, 0, 0, _safeArea.Bottom);
        // Resetting to 0 first makes the next assignment a real value change even when the height
        // is the same as before.
        _topBarRowDefinition.Height = 0;
        _topBarRowDefinition.Height = safeAreaInsets.Top + navigationBarHeight;
    }

    /// <summary>
    /// Sealed so the scroll subscription always happens; subclasses get OnListArchetypeLoading,
    /// which runs after the base loading.
    /// </summary>
    protected sealed override void OnViewLoading()
    {
        _collectionView.Scrolled += OnCollectionViewScrolled;
        base.OnViewLoading();
        OnListArchetypeLoading();
    }

    protected virtual void OnListArchetypeLoading() { }

    /// <summary>
    /// Mirrors OnViewLoading so the handler is removed each time the view unloads.
    /// </summary>
    protected sealed override void OnViewUnloading()
    {
        _collectionView.Scrolled -= OnCollectionViewScrolled;
        base.OnViewUnloading();
        OnListArchetypeUnloading();
    }

    protected virtual void OnListArchetypeUnloading() { }

    /// <summary>
    /// Views go into the list header after the title, so they scroll away with the list.
    /// </summary>
    protected void AddToHeader(View view)
    {
        _topContainerStack.Children.Add(view);
    }

    protected virtual ContentView CreateGroupHeaderCell(object item, BindableObject container) => new()
    {
        Content = new SectionHeaderForArchetypeView()
    };

    /// <summary>
    /// Only a group collection that has a footer gets a description; any other item gets a hidden
    /// zero-size view, since the template must still return a view.
    /// </summary>
    protected virtual ContentView CreateGroupFooterCell(object item,BindableObject container)
    {
        if (item is GroupObservableCollection<TActionCell, SectionFooterViewModel> collection && collection.Footer is { } footer)
        {
            var descriptionView = new DescriptionView();
            descriptionView.BindingContext = footer;
            descriptionView.SetBinding(LabelBase.SpanTextProperty,new Binding(nameof(SectionFooterViewModel.SpanText)));
            return new ContentView{ Content = descriptionView};
        }
        return new ContentView{ HeightRequest = 0, Padding = 0, Margin = 0, IsVisible = false };
    }

    /// <summary>
    /// Used when UseCreateCellOverride is true or ActionViewType is not a DataTemplateSelector
    /// type.
    /// </summary>
    protected virtual ContentView CreateViewCell() => ActionCellExtensions.CreateViewCell(ActionViewType, _logger);

    protected H2Label CreateTitleLabel()
    {
        var titleLabel = new H2Label
        {
            Padding = new Thickness(SharedDimens.Spacing16, 0, SharedDimens.Spacing8, SharedDimens.Spacing16),
            LineBreakMode = LineBreakMode.CharacterWrap,
            AutoSizeToFit = true,
        };
        titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(ListArchetypeViewModel<TActionCell>.OriginalTitle)));
        return titleLabel;
    }

    /// <summary>
    /// With a title 80 high the big-title flag stays true while the vertical offset is at most 54
    /// and turns false beyond it.
    /// </summary>
    private void OnCollectionViewScrolled(object sender, ItemsViewScrolledEventArgs e)
    {
        if (_titleText != null)
        {
            _pageModel.BigTitleVisible = e.VerticalOffset <= _titleText.Height - 26;
        }
    }

    /// <summary>
    /// A static footer sits below the list in the sticky area; otherwise the buttons go in the
    /// collection view footer and scroll with the items. Either way, the container is bound to the
    /// footer view model.
    /// </summary>
    private void SetButtonFooterFromViewModel()
    {
        var footerVm = _pageModel.FooterViewModel;

        if (!footerVm.UseContainer)
        {
            return;
        }

        BaseButtonContainer footerContainer;

        if (_pageModel.FooterViewModel.IsStatic)
        {
            SetupStickyContent();
            footerContainer = new StickyButtonContainer();
            _bottomContent.Content = footerContainer;
        }
        else
        {
            footerContainer = new FooterButtonContainer();
            _collectionView.Footer = new ContentView { Content = footerContainer };
        }

        footerContainer.SetBindingsForContainer(footerVm);
    }

    /// <summary>
    /// Uses the same static rule as the button footer, so content set here replaces whatever footer
    /// was installed there.
    /// </summary>
    private void SetBottomContent(View content)
    {
        if (_pageModel.FooterViewModel.IsStatic)
        {
            SetupStickyContent();
            _bottomContent.Content = content;
        }
        else
        {
            _collectionView.Footer = new ContentView { Content = content };
        }
    }

    /// <summary>
    /// The white background hides list items under the sticky content, and the gradient fades from
    /// transparent to faint black just above it.
    /// </summary>
    private void SetupStickyContent()
    {
        _bottomContent.VerticalOptions = LayoutOptions.End;
        _bottomContent.Background = Colors.White;

        _bottomShadowView = new ContentView
        {
            HeightRequest = ShadowHeight,
            Background = new LinearGradientBrush(
                [
                    new GradientStop(Colors.Transparent, 0f),
                    new GradientStop(RalvinexColors.RalvinexBlack.MultiplyAlpha(0.05f), 1f)
                ],
                new Point(0, 0),
                new Point(0, 1))
        };

        PageContainerGrid.AddWithSpan(_bottomShadowView, 2, 0);
        PageContainerGrid.AddWithSpan(_bottomContent, 3, 0);
    }

    private void GenerateDesign()
    {
        if (_titleText != null)
        {
            _topContainerStack.Children.Add(_titleText);
        }

        _topContainerStack.Spacing = 0;
        _topContainer.Content = _topContainerStack;

        _collectionView.Header = _topContainer;
        _collectionView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;

        // The built-in selector type is created directly, any other DataTemplateSelector subtype
        // by reflection, and anything else falls back to CreateViewCell.
        if (!UseCreateCellOverride)
        {
            if (ActionViewType == typeof(ActionCellDataTemplateSelector))
            {
                _collectionView.ItemTemplate = new ActionCellDataTemplateSelector();
            }
            else if (ActionViewType.IsSubclassOf(typeof(DataTemplateSelector)))
            {
                // Activator.CreateInstance needs a public parameterless constructor on the
                // selector type and throws without one.
                _collectionView.ItemTemplate = (DataTemplateSelector)Activator.CreateInstance(ActionViewType)!;
            }
            else
            {
                _collectionView.ItemTemplate = new DataTemplate(CreateViewCell);
            }
        }
        else
        {
            _collectionView.ItemTemplate = new DataTemplate(CreateViewCell);
        }

        // These templates only take effect when IsGrouped is true.
        _collectionView.GroupHeaderTemplate = new CallbackDataTemplate(CreateGroupHeaderCell);
        _collectionView.GroupFooterTemplate = new CallbackDataTemplate(CreateGroupFooterCell);

        _collectionView.IsGrouped = _pageModel.IsGrouped;

        var loadingLabel = new B31Label();
        loadingLabel.SetBinding(Label.TextProperty, new Binding(nameof(ListArchetypeViewModel<TActionCell>.LoadingText)));

        var loadingView = new ContentView
        {
            Content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new AppAnimationView
                    {
                        AnimationType = Core.Models.Animation.LottieAnimationTypes.InfiniteLoaderBlue,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        RepeatMode = RepeatMode.Reverse,
                        HeightRequest = 24,
                        WidthRequest = 24
                    },
                    loadingLabel
                }
            }
        };
        // Added after the list, the overlay draws over it while IsLoading is true.
        loadingView.SetBinding(View.IsVisibleProperty, new Binding(nameof(ListArchetypeViewModel<TActionCell>.IsLoading)));

        var blur = new BlurryBackgroundView(false, false);

        PageContainerGrid.RowSpacing = 0;

        // Rows are top bar, list body, shadow strip, then auto-sized bottom content;
        // SetupStickyContent targets the last two.
        PageContainerGrid.RowDefinitions =
        [
            _topBarRowDefinition,
            new RowDefinition { Height = GridLength.Star },
            new RowDefinition { Height = ShadowHeight },
            new RowDefinition { Height = GridLength.Auto }
        ];

        // The list spans from the top bar down through the shadow row so items scroll beneath the
        // blur and shadow; the blur covers only the top bar row.
        PageContainerGrid.AddWithSpan(_collectionView, 0, 0, 3, 1);
        PageContainerGrid.AddWithSpan(loadingView, 0, 0, 3, 1);
        PageContainerGrid.AddWithSpan(blur,0,0,1,1);

        base.Content = PageContainerGrid;
    }

    /// <summary>
    /// The binding path is chosen once at construction; changing ListArchetypeType later does not
    /// rebind, and a value outside the four cases throws.
    /// </summary>
    private void SetupBindings() => _collectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding(_pageModel.ListArchetypeType switch
    {
        ListArchetypeTypesEnum.ActionList => nameof(_pageModel.ActionList),
        ListArchetypeTypesEnum.GroupedList => nameof(_pageModel.GroupedList),
        ListArchetypeTypesEnum.RadioList => nameof(_pageModel.RadioList),
        ListArchetypeTypesEnum.RadioGroupsList => nameof(_pageModel.RadioGroupsList),
        _ => throw new ArgumentOutOfRangeException(nameof(_pageModel.ListArchetypeType))
    }));
}
