/*
 * Builds a list row that shows an image, a title with an optional subtitle, and a right-aligned
 * numeric Entry bound two-way to an EntryActionCellViewModel's Value, with either a postfix label
 * or an initial-value label beside it. Title, SubTitle, ExternalImage and ProductInfo are bindable
 * properties that are themselves bound to the view model, and their static change callbacks copy
 * each value into a private child view. InitView builds the layout and bindings once. Behaviors
 * that forward the Entry's Focused and Unfocused events to the view model's commands are created
 * once and retargeted whenever the binding context changes to a different view model. Text edits,
 * the Return key and taps on the row each run view-model commands, passing the view model itself
 * as the argument.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Converters;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Images;
using OneApp.Styles;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Layouts;

namespace OneApp.Controls.Views.ListItems.Actions
{
    public class EntryActionCell : ActionCellBase
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
            propertyName: nameof(Title),
            returnType: typeof(string),
            declaringType: typeof(EntryActionCell),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnTitleChanged);

        public static readonly BindableProperty SubTitleProperty = BindableProperty.Create(
            propertyName: nameof(SubTitle),
            returnType: typeof(string),
            declaringType: typeof(EntryActionCell),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnSubTitleChanged);

        public static readonly BindableProperty ExternalImageProperty = BindableProperty.Create(
            propertyName: nameof(ExternalImage),
            returnType: typeof(string),
            declaringType: typeof(EntryActionCell),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnExternalImageChanged);

        public static readonly BindableProperty ProductInfoProperty = BindableProperty.Create(
            propertyName: nameof(ProductInfo),
            returnType: typeof(ProductInfo),
            declaringType: typeof(EntryActionCell),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnProductInfoChanged);

        /// <summary>
        /// This property has no change callback, so it is read only inside OnProductInfoChanged;
        /// changing it on its own leaves the image as it was until ProductInfo changes.
        /// </summary>
        public static readonly BindableProperty ProductImageTypeProperty = BindableProperty.Create(
            propertyName: nameof(ProductImageType),
            returnType: typeof(ProductImageType),
            declaringType: typeof(EntryActionCell),
            defaultValue: default(ProductImageType),
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// The child views are created with the cell and kept for its whole lifetime; only their
        /// bound values and behaviors change when the binding context changes.
        /// </summary>
        private readonly B12Label _titleView = new();
        private readonly B21Label _subTitleView = new();
        private readonly CustomImage _imageView = new();
        private readonly Entry _valueView = new();
        private readonly H3Label _postfixView = new();
        private readonly B21Label _initLabelView = new();

        /// <summary>
        /// Both are created lazily by InitBehaviors for the first view-model context and then
        /// reused, so the Entry gets at most one of each; later contexts only swap their Command
        /// and CommandParameter.
        /// </summary>
        private EventToCommandBehavior<EntryActionCellViewModel>? _focusBehavior;
        private EventToCommandBehavior<EntryActionCellViewModel>? _unfocusBehavior;
        /// <summary>
        /// Holds the last view model the behaviors were pointed at, so InitBehaviors can skip the
        /// work when the same context is set again.
        /// </summary>
        private EntryActionCellViewModel? _oldBindingContext;

        /// <summary>
        /// With this constructor no focus behaviors exist yet; they are added once BindingContext
        /// becomes an EntryActionCellViewModel.
        /// </summary>
        public EntryActionCell()
        {
            InitView();
        }

        public EntryActionCell(EntryActionCellViewModel viewModel)
        {
            // Setting the context first fires OnBindingContextChanged, which already wires the
            // behaviors; the InitBehaviors call below then sees the same context and returns at
            // once.
            BindingContext = viewModel;
            InitView();
            InitBehaviors();
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string SubTitle
        {
            get => (string)GetValue(SubTitleProperty);
            set => SetValue(SubTitleProperty, value);
        }

        public string ExternalImage
        {
            get => (string)GetValue(ExternalImageProperty);
            set => SetValue(ExternalImageProperty, value);
        }

        public ProductInfo? ProductInfo
        {
            get => (ProductInfo?)GetValue(ProductInfoProperty);
            set => SetValue(ProductInfoProperty, value);
        }

        public ProductImageType ProductImageType
        {
            get => (ProductImageType)GetValue(ProductImageTypeProperty);
            set => SetValue(ProductImageTypeProperty, value);
        }

        private void InitView()
        {
            // 56 is the sum of the two row heights (30 + 26) set in SetupLayout, and it is also
            // the width of the image column.
            HeightRequest = 56;

            _valueView.PlaceholderColor = RalvinexColors.MetaGrey;

            SetupLayout();
            SetupBindings();

            Unfinished.Maintenance.TODO("Unsubscribe somehow");
            // Every text change runs ValueChangedCommand, whether the user typed it or the view
            // model pushed it through the two-way Value binding.
            _valueView.TextChanged += OnValueChanged;

            // The recognizer is attached to the whole cell, so a tap on the title or the image
            // also moves focus into the Entry.
            var tapGestureRecognizer = new TapGestureRecognizer
            {
                Command = new Command(FocusThis)
            };

            GestureRecognizers.Add(tapGestureRecognizer);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            InitBehaviors();
        }

        private void InitBehaviors()
        {
            // This is a reference comparison: setting the same view model again does nothing, so
            // the commands are not reassigned.
            if (_oldBindingContext == BindingContext)
            {
                return;
            }

            // A null or different context type returns here, which leaves the behaviors pointing
            // at the previous view model's commands and leaves _oldBindingContext unchanged.
            if (BindingContext is not EntryActionCellViewModel viewModel)
            {
                return;
            }

            _oldBindingContext = BindingContext as EntryActionCellViewModel;

            if (_focusBehavior is null)
            {
                _focusBehavior = new EventToCommandBehavior<EntryActionCellViewModel>
                {
                    EventName = "Focused",
                };
                _valueView.Behaviors.Add(_focusBehavior);
            }

            // The CommandParameter is the view model itself, so Focused runs that view model's
            // FocusCommand with the view model as its argument.
            _focusBehavior.CommandParameter = viewModel;
            _focusBehavior.Command = viewModel.FocusCommand;

            if (_unfocusBehavior is null)
            {
                _unfocusBehavior = new EventToCommandBehavior<EntryActionCellViewModel>
                {
                    EventName = "Unfocused",
                };
                _valueView.Behaviors.Add(_unfocusBehavior);
            }

            _unfocusBehavior.CommandParameter = viewModel;
            _unfocusBehavior.Command = viewModel.UnfocusCommand;
        }

        private void SetupBindings()
        {
            // These paths resolve against whatever context is set later, because the bindings use
            // the cell's inherited BindingContext.
            this.SetBinding(TitleProperty, nameof(EntryActionCellViewModel.Title));
            this.SetBinding(SubTitleProperty, nameof(EntryActionCellViewModel.SubTitle));
            this.SetBinding(ExternalImageProperty, nameof(EntryActionCellViewModel.ExternalImage));
            this.SetBinding(ProductImageTypeProperty, nameof(EntryActionCellViewModel.ProductImageType));
            this.SetBinding(ProductInfoProperty, nameof(EntryActionCellViewModel.ProductInfo));

            // Two-way, so edits in the Entry are written back to the view model's Value.
            _valueView.SetBinding(Entry.TextProperty, nameof(EntryActionCellViewModel.Value), mode: BindingMode.TwoWay);
            // This binding replaces the Numeric keyboard set in SetupLayout once the view model
            // supplies a Keyboard value.
            _valueView.SetBinding(Entry.KeyboardProperty, nameof(EntryActionCellViewModel.Keyboard));
            _valueView.SetBinding(Entry.PlaceholderProperty, nameof(EntryActionCellViewModel.ValuePlaceholder));
            _valueView.SetBinding(Entry.ReturnCommandProperty, nameof(EntryActionCellViewModel.ValueChangedCommand));
            // "." binds the view model itself, the same argument OnValueChanged passes, so
            // ValueChangedCommand receives the same parameter on Return as on each keystroke.
            _valueView.SetBinding(Entry.ReturnCommandParameterProperty, ".");

            _postfixView.SetBinding(Label.TextProperty, nameof(EntryActionCellViewModel.PostFixText));
            // The postfix and the init label take opposite visibility from ShouldShowInitText, so
            // only one of them appears in the right-hand columns.
            _postfixView.SetBinding(IsVisibleProperty, nameof(EntryActionCellViewModel.ShouldShowInitText), converter: new InvertedBoolConverter());

            _initLabelView.SetBinding(Label.TextProperty, nameof(EntryActionCellViewModel.InitValueText));
            _initLabelView.SetBinding(IsVisibleProperty, nameof(EntryActionCellViewModel.ShouldShowInitText));
        }

        private void SetupLayout()
        {
            // The rows add up to the 56-unit cell height. The columns are 56 for the image, which
            // makes it square with the cell, a star column for the text, 100 for the Entry and 40
            // for the postfix.
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition(30),
                new RowDefinition(26)
            };

            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition(56),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(100),
                new ColumnDefinition(40),
            };

            _imageView.Margin = new Thickness(8, 4);

            _valueView.HorizontalTextAlignment = TextAlignment.End;
            _valueView.Keyboard = Keyboard.Numeric;
            _valueView.FontSize = Typography.H3LabelFontSize;
            _valueView.FontFamily = Typography.H3LabelFont;
            _valueView.VerticalOptions = LayoutOptions.Center;

            _titleView.Padding = new Thickness(0);

            _postfixView.TextColor = RalvinexColors.MetaGrey;
            _postfixView.VerticalOptions = LayoutOptions.Center;
            _postfixView.VerticalTextAlignment = TextAlignment.Center;
            // The bottom margin is 2 on Android and 4 on every other platform.
            _postfixView.Margin = new Thickness(0, 0, 0, DeviceInfo.Platform == DevicePlatform.Android ? 2 : 4);

            _initLabelView.VerticalOptions = LayoutOptions.Center;
            _initLabelView.VerticalTextAlignment = TextAlignment.Center;
            _initLabelView.HorizontalTextAlignment = TextAlignment.End;
            _initLabelView.Margin = new Thickness(0, 0, 16, 0);

            var selectTextBehavior = new SelectAllTextBehavior();
            _valueView.Behaviors.Add(selectTextBehavior);

            this.AddWithSpan(_titleView, 0, 1, 1, 1);
            this.AddWithSpan(_subTitleView, 1, 1, 1, 1);
            // The Entry spans both rows of column 2, so it is centred over the full height of the
            // cell.
            this.AddWithSpan(_valueView, 0, 2, 2);

            this.AddWithSpan(_postfixView, column: 3, rowSpan: 2);
            // The init label spans columns 2 and 3, so it overlaps the Entry and takes the postfix
            // column while the postfix is hidden; its right margin is 16.
            this.AddWithSpan(_initLabelView, column: 2, rowSpan: 2, columnSpan: 2);

            this.AddWithSpan(_imageView, 0, 0, 2);

            // The title's row span and vertical placement follow SubTitle through converters built
            // with string.Empty. The true result spans both rows and centres the title; the false
            // result keeps it in row 0, aligned to the bottom of that row above the subtitle.
            _titleView.SetBinding(
                RowSpanProperty,
                nameof(EntryActionCellViewModel.SubTitle),
                converter: new ObjectToObjectConverter(string.Empty) { TrueObject = 2, FalseObject = 1 });

            _titleView.SetBinding(
                VerticalOptionsProperty,
                nameof(EntryActionCellViewModel.SubTitle),
                converter: new ObjectToObjectConverter(string.Empty)
                {
                    TrueObject = LayoutOptions.Center,
                    FalseObject = LayoutOptions.End
                });
        }

        private void FocusThis()
        {
            if (BindingContext is EntryActionCellViewModel viewModel)
            {
                // TapCommand runs before focus moves. Focus is requested even when the context is
                // not a view model.
                viewModel.TapCommand?.TryExecute(viewModel);
            }

            _valueView.Focus();
        }

        private void OnValueChanged(object sender, TextChangedEventArgs e)
        {
            if (BindingContext is EntryActionCellViewModel viewModel)
            {
                viewModel.ValueChangedCommand?.TryExecute(viewModel);
            }
        }
        private static void OnTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is EntryActionCell control)
            {
                // The callback reads the property, which already holds newValue, and copies it
                // into the private label.
                control._titleView.Text = control.Title;
            }
        }

        private static void OnSubTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is EntryActionCell control)
            {
                control._subTitleView.Text = control.SubTitle;
            }
        }

        private static void OnExternalImageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is EntryActionCell control)
            {
                // The image view receives ExternalImage through its ExternalSpeakerAsString
                // property.
                control._imageView.ExternalSpeakerAsString = control.ExternalImage;
            }
        }

        private static void OnProductInfoChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is EntryActionCell control)
            {
                control._imageView.ProductInfo = control.ProductInfo;
                // This is the only place ProductImageType reaches the image view, and its current
                // value is copied together with ProductInfo.
                control._imageView.ProductImage = control.ProductImageType;
            }
        }
    }
}
