/*
 * Shows a list of options in a swipe sheet and turns the user's pick into a typed result. The
 * constructor gives every option in the view model a command whose parameter comes from the
 * subclass's CreateCommandParameter. It then builds either a CollectionView for long lists or a
 * scrollable bindable StackLayout for short ones, with a looping loader laid over it. Options are
 * bound only in Opened, after which the loader fades out. Tapping an option dismisses the sheet
 * and completes Result with that option's parameter, while a cancelled close completes it with
 * default.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Layouts;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Sheets;
using OneApp.Controls.Views.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Animation;
using OneApp.Styles;
using OneApp.ViewModels.Sheet;

namespace OneApp.Views.Sheet
{
    public abstract class BaseSelectListSheet<TReturn> : TitleSwipeSheetBase
    {
        protected readonly SelectSheetViewModel _model;
        /// <summary>
        /// Completed once, either by the first chosen option or by a cancelled close; TrySetResult
        /// makes any later attempt a no-op.
        /// </summary>
        protected readonly TaskCompletionSource<TReturn> _completionSource = new();
        private readonly Grid _container = new();
        private readonly Grid _contentGrid = new();
        private readonly CollectionView _collectionView = new();

        private readonly AppAnimationView _loader = new()
        {
            AnimationType = LottieAnimationTypes.Dots,
            HeightRequest = 30,
            WidthRequest = 30,
            Margin = new Microsoft.Maui.Thickness(0, 48),
            RepeatMode = MPowerKit.Lottie.RepeatMode.Infinite,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
        };

        private readonly bool _isLongList;
        private Microsoft.Maui.Controls.StackLayout _cellStack;
        /// <summary>
        /// Set after the first selection so later taps return early instead of starting another
        /// dismissal.
        /// </summary>
        private bool _optionHasBeenSelected;

        public BaseSelectListSheet(SelectSheetViewModel model, bool isLongList)
        {
            Title = model.Title;
            _model = model;
            _isLongList = isLongList;
            // Runs from the base constructor before PrepareUIElements, so CreateCommandParameter
            // overrides must not rely on state set in a derived constructor.
            SetupOptionsCommand();
            PrepareUIElements();
        }

        public Task<TReturn> Result => _completionSource.Task;

        public override void Closed(bool isCancelled)
        {
            if(isCancelled)
            {
                // A non-cancelled close leaves the result to OnOptionSelectedAsync.
                _completionSource.TrySetResult(default);
            }
        }

        /// <summary>
        /// Items are bound only once the sheet is open, and the loader stays over the list until
        /// the fade below finishes.
        /// </summary>
        public override async void Opened()
        {
            if(_isLongList)
            {
                _collectionView.ItemsSource = _model.Options;
            }
            else if(_cellStack != null)
            {
                BindableLayout.SetItemsSource(_cellStack, _model.Options);
            }

            // With more than 10 options, such as 11, the fade waits an extra 200 ms before its own
            // 250 ms, 450 ms in all; with 10 or fewer it starts at once.
            if(_model.Options.Count > 10)
            {
                await Task.Delay(200);
            }

            await _loader.FadeTo(0, 250);
        }

        protected abstract TReturn CreateCommandParameter(CommandActionCellViewModel actionCell);

        protected virtual void SetupOptionsCommand()
        {
            foreach(var option in _model.Options)
            {
                option.CommandParameter = CreateCommandParameter(option);
                option.Command = CreateOptionCommand();
            }
        }

        protected virtual ICommand CreateOptionCommand()
        {
            // The parameter passed in is the value set in SetupOptionsCommand, so the chosen
            // TReturn reaches OnOptionSelectedAsync unchanged.
            return new RelayCommand<TReturn>(async o =>
            {
                await OnOptionSelectedAsync(o);
            });
        }

        protected virtual async Task OnOptionSelectedAsync(TReturn option)
        {
            if(_optionHasBeenSelected)
            {
                return;
            }

            // The dismissal is awaited before the result is set, so code awaiting Result resumes
            // only after the dismissal request has finished.
            await RequestDismissFromSheetAsync();
            _completionSource.TrySetResult(option);
            _optionHasBeenSelected = true;
        }

        private void PrepareUIElements()
        {
            if(_isLongList)
            {
                SetContentRowToStar();
                // Every row takes the measured size of the first item instead of being measured on
                // its own.
                _collectionView.ItemSizingStrategy = Microsoft.Maui.Controls.ItemSizingStrategy.MeasureFirstItem;
                _collectionView.ItemTemplate = new Microsoft.Maui.Controls.DataTemplate(CreateViewCell);
                _container.AddWithSpan(_collectionView, column: 0);
            }
            else
            {
                // Row 0 is sized to its content and row 1 is star-sized to take the remaining
                // height.
                _contentGrid.AddRowDefinition(new Microsoft.Maui.Controls.RowDefinition(Microsoft.Maui.GridLength.Auto));
                _contentGrid.AddRowDefinition(new Microsoft.Maui.Controls.RowDefinition(Microsoft.Maui.GridLength.Star));
                _contentGrid.RowSpacing = 0;
                _contentGrid.Margin = new Microsoft.Maui.Thickness(0, 0, 0, 8);
                _cellStack = new Microsoft.Maui.Controls.StackLayout { Spacing = 0, };
                _contentGrid.AddWithSpan(_cellStack, 1);
                BindableLayout.SetItemTemplate(
                    _cellStack,
                    new Microsoft.Maui.Controls.DataTemplate(typeof(CommandActionCell)));
                var scrollView = new Microsoft.Maui.Controls.ScrollView();
                _container.Children.Add(scrollView);
                scrollView.Content = _contentGrid;
            }
            
            // The loader shares column 0 with the list and is added after it, so it is drawn on
            // top until it fades.
            _container.AddWithSpan(_loader, column: 0);
            Content = _container;
            AddDescriptionIfExpected();
        }

        private void AddDescriptionIfExpected()
        {
            // Either text on its own is enough to add the description view.
            if(!string.IsNullOrEmpty(_model.Description) || !string.IsNullOrEmpty(_model.DescriptionMeta))
            {
                var description = new BodyTextView { Text = _model.Description, MetaText = _model.DescriptionMeta };

                if(_isLongList)
                {
                    // In a long list the description becomes the CollectionView header and scrolls
                    // with the items, while in a short list it goes into the content grid.
                    _collectionView.Header = description;
                }
                else
                {
                    _contentGrid.AddWithSpan(description);
                }
            }
        }

        /// <summary>
        /// Called by the DataTemplate for each item it realises, so each item gets a new
        /// CommandActionCell.
        /// </summary>
        private Microsoft.Maui.Controls.ContentView CreateViewCell()
        {
            return new Microsoft.Maui.Controls.ContentView { Content = new CommandActionCell() };
        }
    }
}
