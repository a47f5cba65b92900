using System;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Buttons.Containers;
using OneApp.Controls.Views.Sheets;
using OneApp.Controls.Views.Text;
using OneApp.Utilities.Threading;

namespace OneApp.Managers
{
    /// <summary>
    /// Pull-up sheet listing action items with an optional description above and optional bottom
    /// buttons below; a long list scrolls inside a CollectionView, a short list is a stack inside a
    /// ScrollView.
    /// </summary>
    public class ListSheet : TitleSwipeSheetBase
    {
        /// <summary>
        /// isLongList is stored before PrepareUIElements runs because every layout step branches on
        /// it.
        /// </summary>
        public ListSheet(ListSheetModel model, bool isLongList)
        {
            Title = model.Title;
            _model = model;
            _isLongList = isLongList;
            PrepareUIElements();

            if (TitleLabel is not null)
            {
                TitleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            }

            // Only the long list needs a star content row, so the CollectionView can take the
            // remaining height and scroll.
            if (isLongList)
            {
                SetContentRowToStar();
            }
        }

        /// <summary>
        /// Unsubscribes what Opened subscribed, so a closed sheet does not dismiss again when the
        /// model raises OnShouldClose.
        /// </summary>
        public override void Closed(bool isCancelled)
        {
            _model.OnShouldClose -= OnShouldCloseFromViewModel;
        }

        public override void Opened()
        {
            _model.OnShouldClose += OnShouldCloseFromViewModel;
        }

        void OnShouldCloseFromViewModel(object? sender, EventArgs e)
        {
            // The dismiss task is started without awaiting so the model's event handler returns at
            // once.
            BackgroundTask.RunNonBlocking(RequestDismissFromSheetAsync(), true);
        }

        public override void ApplySafeAreaInsetsIfAny(Thickness safeAreaInsets)
        {
            // The buttons container already has to handle its own safe area insets independent from the sheet.
            // We found that if we let the sheet apply more padding, there would be gaps from the button's internal
            // solid container background color. Thus, we are simply updating the button container safe area insets instead.
            if(_buttonContainer is not null)
            {
                _buttonContainer.Padding = new Thickness(0d, 0d, 0d, safeAreaInsets.Bottom);
            }
            else
            {
                // Instead, we'll apply safe area insets to the content using a spacer.
                var spacer = new ContentView()
                {
                    VerticalOptions = LayoutOptions.Start,
                    HeightRequest = safeAreaInsets.Bottom
                };
                // Without buttons, row 2 is free for the spacer in a short list; a long list puts
                // it in the footer so it scrolls after the last item.
                if (_isLongList)
                {
                    _collectionView.Footer = spacer;
                }
                else
                {
                    _contentGrid.AddWithSpan(spacer, 2, 0, 1);
                }
            }           
        }

        void PrepareUIElements()
        {
            // Row 0 holds the description, row 1 the items, row 2 the buttons or the bottom
            // spacer.
            _contentGrid.AddRowDefinition(new RowDefinition(GridLength.Auto));
            _contentGrid.AddRowDefinition(new RowDefinition(GridLength.Star));
            _contentGrid.AddRowDefinition(new RowDefinition(GridLength.Auto));

            if (!_isLongList)
            {
                // Note: See ApplySafeAreaInsetsIfAny for why we are not adding any bottom padding/margin here.
                var scrollView = InjectScrollView();
                // Anchors the short content to the bottom so the sheet only takes the height its
                // rows need.
                _contentGrid.VerticalOptions = LayoutOptions.End;
                _contentGrid.RowSpacing = 0;
                _contentGrid.Margin = new Thickness(0,0,0,32);

                scrollView.Content = _contentGrid;
            }
            else
            {
                Content = _contentGrid;
            }

            // These run after the container is chosen because each places its view differently
            // depending on the list length.
            AddDescriptionIfExpected();

            GenerateCells();

            SetBottomButtonsIfExpected();
        }

        void AddDescriptionIfExpected()
        {
            // A description block is added when any of the three texts is present; with none, row
            // 0 stays empty.
            if(!string.IsNullOrEmpty(_model.Description) || !string.IsNullOrEmpty(_model.MetaDescription) || _model.FormattedMetaDescription is not null)
            {
                var description = new BodyTextView();
                description.Text = _model.Description;
                description.MetaText = _model.MetaDescription;
                description.MetaSpanText = _model.FormattedMetaDescription;

                if (_isLongList)
                {
                    // In a long list the description is the collection header so it scrolls with
                    // the items.
                    _collectionView.Header = description;
                }
                else
                {
                    _contentGrid.AddWithSpan(description, 0, 0, 1);
                }
            }
        }

        void GenerateCells()
        {
            if(_isLongList)
            {
                _collectionView.ItemTemplate = new ActionCellDataTemplateSelector();
                _collectionView.ItemsSource = _model.Items;

                // The 32 bottom margin matches the margin the short list puts on its grid.
                _collectionView.Margin = new Thickness(0, 0, 0, OneApp.Controls.Styles.SharedDimens.Spacing32);
                _contentGrid.AddWithSpan(_collectionView, 1, 0, 1);
            }
            else
            {
                //Add a stack layout as short list sheets might not be 100% full.
                var stackLayout = new StackLayout()
                {
                    Spacing = 0
                };
                _contentGrid.AddWithSpan(stackLayout, 1, 0, 1);
                // Don't forget to bind the ItemsSource after. 
                // Be aware there is a known bug with templates for a not bound BindableLayout. They can throw exceptions upon being applied the first time.
                // Make sure to only set the item template selector after defining the layout and not before.
                BindableLayout.SetItemTemplateSelector(stackLayout, new ActionCellDataTemplateSelector());
                // Must come after the template selector above; see the note on the unbound
                // BindableLayout.
                BindableLayout.SetItemsSource(stackLayout, _model.Items);
            }
        }

        void SetBottomButtonsIfExpected()
        {
            if (_model.ButtonsContainerViewModel is BaseButtonContainerViewModel buttonContainerViewModel)
            {
                // The button container gets a command that dismisses the sheet, used by its
                // buttons to close it.
                _buttonContainer = new ListSheetButtonContainer(new RelayCommand(async () =>
                {
                    await RequestDismissFromSheetAsync();
                }));
                _buttonContainer.SetBindingsForContainer(buttonContainerViewModel);
                _contentGrid.AddWithSpan(_buttonContainer, 2, 0, 1);
            }
        }

        readonly ListSheetModel _model;
        readonly Grid _contentGrid = new Grid();
        readonly CollectionView _collectionView = new CollectionView();
        readonly bool _isLongList;
        ListSheetButtonContainer? _buttonContainer;
    }
}
