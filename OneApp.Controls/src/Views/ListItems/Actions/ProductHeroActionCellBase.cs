/*
 * Base grid cell that shows a product image and a bound title, and runs the view model's tap
 * command when tapped. The constructor builds the grid through the virtual SetupSelf and
 * SetupDesign, so subclasses reshape the cell by overriding those hooks. A flag passed to the
 * constructor picks between two layouts. In the horizontal layout the image and title sit side by
 * side across both rows. In the vertical layout the title sits in the 24-unit bottom row under the
 * image.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.ViewModels.Images;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Custom;
using OneApp.Core.Models.Images;
using OneApp.Styles;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.Views.ListItems.Actions;

public abstract class ProductHeroActionCellBase : ActionCellBase
{
  /// <summary>
  /// Has to be assigned before SetupSelf runs, because SetupRowColDefinitions reads it to size the
  /// image column.
  /// </summary>
  private readonly bool _horizontalCell;
  private TapGestureRecognizer _tapGesture;
  private Labels.B21Label _titlelabel = new();
  private CustomImage _customImage = new();

  /// <summary>
  /// The virtual setup methods run inside this base constructor. Overrides can rely on field
  /// initializers but not on anything a derived constructor body assigns.
  /// </summary>
  public ProductHeroActionCellBase(bool horizontalCell = false)
  {
    _horizontalCell = horizontalCell;

    _tapGesture = new TapGestureRecognizer();
    GestureRecognizers.Add(_tapGesture);
    SetupSelf();
    SetupDesign();

    // Tap gesture and Android accessibility action both go through OnTapped, so touch and
    // screen-reader activation behave the same.
    _tapGesture.Command = new RelayCommand(OnTapped);

    SetBinding(AccessibilityBehaviour.DescriptionProperty, new Binding("Title"));

    AccessibilityHelper.SetAndroidAction(this, OnTapped);
    AccessibilityHelper.SetAccessibilityRole(this,
      AccessibilityViewType.Button);
  }

  protected Labels.B21Label TitleLabel => _titlelabel;
  protected CustomImage CustomImage => _customImage;

  protected virtual void SetupSelf()
  {
    // Matches the two row heights, 56 + 24 = 80.
    HeightRequest = 80;
    IsClippedToBounds = true;
    CornerRadius = 8;
    SetupRowColDefinitions();
  }

  protected virtual void SetupRowColDefinitions()
  {
    ColumnDefinitions = new ColumnDefinitionCollection()
    {
      new ColumnDefinition()
      {
        // The horizontal layout gives the image 72 units because it spans both rows; the vertical
        // layout only has the 56-unit top row.
        Width = _horizontalCell ? 72.0 : 56.0
      },
      new ColumnDefinition()
      {
        Width = GridLength.Star
      },
      new ColumnDefinition()
      {
        Width = 44
      }
    };

    RowDefinitions = new RowDefinitionCollection()
    {
      new RowDefinition()
      {
        Height = 56
      },
      new RowDefinition()
      {
        Height = 24
      }
    };
  }

  protected virtual void SetupDesign()
  {
    _customImage.ShouldAnimateOnChange = false;
    _customImage.ProductImage = ProductImageType.Bubble;
    
    _customImage.SetBinding(CustomImage.ProductImageProperty, new Binding(nameof(ProductHeroActionCellBaseViewModel.ImageType)));
    _customImage.SetBinding(CustomImage.ProductInfoProperty, new Binding(nameof(ProductHeroActionCellBaseViewModel.ProductInfo)));
    _customImage.SetBinding(CustomImage.ExternalSpeakerAsStringProperty, new Binding(nameof(ProductHeroActionCellBaseViewModel.AssetName)));

    _titlelabel.TextColor = RalvinexColors.RalvinexBlack;
    _titlelabel.Margin = new Thickness(8, 0, 8, 0);
    _titlelabel.SetBinding(Label.TextProperty, new Binding(nameof(ProductHeroActionCellBaseViewModel.Title)));

    // Horizontal layout: the image fills column 0 over both rows and the title is centred in
    // column 1. The 8-unit left margin set above is dropped here because the image already adds
    // one.
    if (_horizontalCell) // Horizontal
    {
      _customImage.Margin = new Thickness(8, 8, 0, 8);
      _titlelabel.Margin = new Thickness(0, 0, 8, 0);
      _titlelabel.VerticalOptions = LayoutOptions.Fill;
      _titlelabel.VerticalTextAlignment = TextAlignment.Center;
      
      Grid.SetRowSpan(_customImage, 2);
      Children.Add(_customImage);

      Grid.SetRowSpan(_titlelabel, 2);
      Grid.SetColumn(_titlelabel, 1);
      Children.Add(_titlelabel);
    }
    else // Vertical
    {
      // Vertical layout: the image keeps its default row 0, column 0. The title spans all three
      // columns of the bottom row.
      _customImage.Margin = new Thickness(8, 8, 0, 0);
      Grid.SetColumnSpan(_titlelabel, 3);
      Grid.SetRow(_titlelabel, 1);
      
      Children.Add(_titlelabel);
      Children.Add(_customImage);
    }
  }

  protected virtual void OnTapped()
  {
    // Does nothing when the binding context is a different type, the command is null, or
    // CanExecute returns false.
    if (BindingContext is ProductHeroActionCellBaseViewModel vm)
    {
      if (vm.TapCommand?.CanExecute(null) == true)
      {
        vm.TapCommand?.Execute(null);
        return;
      }
    }
  }
}
