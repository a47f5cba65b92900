/*
 * Info cell with a 24-unit Lottie status animation on the right. Its animation type and visibility
 * are bound to the view model. When the cell is built with a view model, a tap or Android
 * accessibility action plays a short dim-and-restore fade and then runs the view model's command.
 * The parameterless constructor only adds the animation view and wires no tap handling.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.DataTemplates.Product;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.Product;
using OneApp.Styles;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.Views.ListItems.Actions;

public class StatusActionCell : InfoActionCell
{
  private AppAnimationView _animationView = new();

  public StatusActionCell(StatusActionCellViewModel<ProductInfo> viewModel)
  {
    BindingContext = viewModel;
    SetupAnimationView();
    
    var tapGesture = new TapGestureRecognizer
    {
      Command = new RelayCommand(OnTap)
    };
    AccessibilityHelper.SetAndroidAction(this, OnTap);
    GestureRecognizers.Add(tapGesture);
  }

  public StatusActionCell()
  {
    SetupAnimationView();
  }

  /// <summary>
  /// Disabled cells ignore the tap. The command runs only after both fades finish, and it receives
  /// the view model's CommandParameter. A null command is skipped.
  /// </summary>
  private async void OnTap()
  {
    if (BindingContext is StatusActionCellViewModel<ProductInfo> viewModel)
    {
      if (!IsEnabled) return;
      await this.FadeTo(0.5);
      await this.FadeTo(1, 250);
      viewModel.Command?.TryExecute(viewModel.CommandParameter);
    }
  }

  private void SetupAnimationView()
  {
    _animationView.VerticalOptions = LayoutOptions.Center;
    _animationView.HorizontalOptions = LayoutOptions.Start;
    _animationView.WidthRequest = 24;
    _animationView.HeightRequest = 24;
    _animationView.Margin = new Thickness(0, 0, 16, 0);
    // Reverse repeat mode makes the animation play forward and then backward each cycle.
    _animationView.RepeatMode = MPowerKit.Lottie.RepeatMode.Reverse;
    _animationView.SetBinding(AppAnimationView.AnimationTypeProperty, nameof(StatusActionCellViewModel<ProductInfo>.Animation));
    _animationView.SetBinding(AppAnimationView.IsVisibleProperty, nameof(StatusActionCellViewModel<ProductInfo>.AnimationVisible));

    AddContentRight(_animationView);
  }
}
