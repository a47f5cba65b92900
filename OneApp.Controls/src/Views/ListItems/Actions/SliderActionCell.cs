/*
 * Slider row that lays an image, title, subtitle and value display over a highlight bar. The bar's
 * width follows the current value. BaseSlider drives the lifecycle through overridable hooks:
 * SetupBindings, SetupLayout, the pan callbacks and the width setters. Bindable properties receive
 * values from the view model, and their change callbacks copy those values into private child
 * views. Sliding start and stop are reported to the view model through its commands, and the bar
 * is resized on every pan step.
 */
using Markdig;
using OneApp.Controls.ViewModels.Images;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Sliders;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Styles;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.Views.ListItems.Actions;

public class SliderActionCell : BaseSlider
{
  private Border _valueBackgroundView = new();
  private Labels.B21Label _subTitleView = new();
  private CustomImage _imageView = new();

  public SliderActionCell()
  {
    Value = -1000;
  }

  /// <summary>
  /// Unlike the other cell constructors in these files, this one does not chain to the
  /// parameterless constructor, so it repeats the Value assignment itself.
  /// </summary>
  public SliderActionCell(SliderActionCellViewModel viewModel)
  {
    BindingContext = viewModel;
    Value = -1000;
  }

  public static readonly BindableProperty SubTitleProperty = BindableProperty.Create(
    propertyName: "SubTitle",
    returnType: typeof(string), declaringType: typeof(SliderActionCell),
    defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWay,
    validateValue: null, propertyChanged: OnSubTitleChanged);
  public static readonly BindableProperty ExternalImageProperty = BindableProperty.Create(
    propertyName: "ExternalImage",
    returnType: typeof(string), declaringType: typeof(SliderActionCell),
    defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWay,
    validateValue: null, propertyChanged: OnExternalImageChanged);
  public static readonly BindableProperty ProductInfoProperty = BindableProperty.Create(
    propertyName: "ProductInfo",
    returnType: typeof(ProductInfo), declaringType: typeof(SliderActionCell),
    defaultValue: null, defaultBindingMode: BindingMode.OneWay,
    validateValue: null, propertyChanged: OnProductInfoChanged);
  /// <summary>
  /// Has no change callback. It only reaches the image when ProductInfo changes, because
  /// OnProductInfoChanged copies both values.
  /// </summary>
  public static readonly BindableProperty ProductImageTypeProperty = BindableProperty.Create(
    propertyName: "ProductImageType",
    returnType: typeof(ProductImageType), declaringType: typeof(SliderActionCell),
    defaultValue: ProductImageType.Bubble, defaultBindingMode: BindingMode.OneWay);
  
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
  public ProductInfo ProductInfo
  {
    get => (ProductInfo)GetValue(ProductInfoProperty);
    set => SetValue(ProductInfoProperty, value);
  }
  public ProductImageType ProductImageType
  {
    get => (ProductImageType)GetValue(ProductImageTypeProperty);
    set => SetValue(ProductImageTypeProperty, value);
  }

  protected override void SetupBindings()
  {
    base.SetupBindings();

    // Each binding feeds one of the bindable properties above. Their callbacks forward the value
    // to the child views.
    SetBinding(SubTitleProperty, new Binding(nameof(SliderActionCellViewModel.SubTitle)));
    SetBinding(ExternalImageProperty, new Binding(nameof(SliderActionCellViewModel.ExternalImage)));
    SetBinding(ProductImageTypeProperty, new Binding(nameof(SliderActionCellViewModel.ProductImageType)));
    SetBinding(ProductInfoProperty, new Binding(nameof(SliderActionCellViewModel.ProductInfo)));
  }

  protected override void OnStartPanning()
  {
    // Passes the view model itself as the command parameter. A null command is skipped.
    if (BindingContext is SliderActionCellViewModel sliderActionCellCellViewModel)
      sliderActionCellCellViewModel.StartSlidingCommand?.TryExecute(sliderActionCellCellViewModel);

    base.OnStartPanning();
  }

  protected override void OnRunningPanning(double movedX)
  {
    // Only resizes the bar on each pan step, so it follows the finger continuously.
    SetBackgroundWidth();
  }

  protected override void OnCompletePanning(double movedX)
  {
    // Reports the end of the slide before the base class finishes the pan.
    if (BindingContext is SliderActionCellViewModel sliderActionCellCellViewModel)
      sliderActionCellCellViewModel.StopSlidingCommand?.TryExecute(sliderActionCellCellViewModel);

    base.OnCompletePanning(movedX);
  }

  protected override void SetInitialWidth()
  {
    SetBackgroundWidth();
  }

  protected override void SetWidth()
  {
    base.SetWidth();
    SetBackgroundWidth();
  }

  protected override void SetupLayout()
  {
    base.SetupLayout();

    // Row heights total 56 units, matching the 56-unit image column.
    Grid.RowDefinitions = new()
    {
      new RowDefinition(30),
      new RowDefinition(26)
    };
    Grid.ColumnDefinitions = new()
    {
      new ColumnDefinition(56),
      new ColumnDefinition(GridLength.Star),
      new ColumnDefinition(120) // 16+44+60=120
    };

    // Horizontal Start anchors the bar at the left edge, so raising WidthRequest makes it grow to
    // the right.
    _valueBackgroundView.BackgroundColor = RalvinexColors.HighlightGrey;
    _valueBackgroundView.HorizontalOptions = LayoutOptions.Start;

    _imageView.Margin = new Thickness(8, 4);
    TitleView.Padding = new Thickness(0);
    TitleView.VerticalOptions = LayoutOptions.End;
    
    // The bar spans every cell and is added first, so it sits behind the rest. The image is added
    // last and sits on top in column 0.
    Grid.AddWithSpan(_valueBackgroundView, row: 0, column: 0, rowSpan: 2, columnSpan: 3);
    Grid.AddWithSpan(TitleView, row: 0, column: 1);
    Grid.AddWithSpan(_subTitleView, row: 1, column: 1);
    Grid.AddWithSpan(ValueView, row: 0, column: 2, rowSpan: 2);
    Grid.AddWithSpan(_imageView, row: 0, column: 0, rowSpan: 2);
  }

  private void SetBackgroundWidth()
  {
    // Width grows linearly from zero at MinValue. For example, with WidthPrValue 2, MinValue 0 and
    // Value 50, the bar is 2 × 50 = 100 units wide.
    _valueBackgroundView.WidthRequest = WidthPrValue * (Value - MinValue);
  }

  private static void OnSubTitleChanged(BindableObject bindable, object oldValue, object newValue)
  {
    if (bindable is SliderActionCell sliderActionCell)
      sliderActionCell._subTitleView.Text = sliderActionCell.SubTitle;
  }
  private static void OnExternalImageChanged(BindableObject bindable, object oldValue, object newValue)
  {
    if (bindable is SliderActionCell sliderActionCell)
      sliderActionCell._imageView.ExternalSpeakerAsString = sliderActionCell.ExternalImage;
  }
  private static void OnProductInfoChanged(BindableObject bindable, object oldValue, object newValue)
  {
    if (bindable is SliderActionCell sliderActionCell)
    {
      // Reapplies ProductImageType together with ProductInfo. Changing the image type alone does
      // not update the image.
      sliderActionCell._imageView.ProductInfo = sliderActionCell.ProductInfo;
      sliderActionCell._imageView.ProductImage = sliderActionCell.ProductImageType;
    }
  }
}
