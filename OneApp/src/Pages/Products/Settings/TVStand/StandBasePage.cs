/*
 * Shared base for pages that turn a TV floor stand or wall mount. A 3×3 grid holds info text at
 * the top, the stand or mount control in the middle, and left and right move buttons at the
 * bottom, all in the centre column. In landscape the side columns widen so the centre stays 500
 * wide. The angle control is built on view loading, chosen by IsFloorStand, and exposed through
 * protected properties. Subclasses can therefore bind endstops after calling base.OnViewLoading.
 * The buttons are initialised on loading and disposed on unloading, and their commands forward to
 * the model's move and stop methods.
 */
using System;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.TVStand;
using OneApp.Views.ListeningPosition;
using OneApp.Views.TVStand;

namespace OneApp.Pages.Products.Settings.TVStand;

/// <summary>
/// StandBasePage
/// </summary>
public class StandBasePage : FixedArchetype
{
    /// <summary>
    /// Protected so subclasses can build binding paths with nameof against model members.
    /// </summary>
    protected StandBasePageModel _viewModel;
    private readonly Grid _container = new Grid();
    private readonly BodyTextView _infoView = new BodyTextView();
    private readonly TVStandMoveButton _moveRight = new TVStandMoveButton(Core.Models.Images.ImageType.CompassMaskLarge_RightActive);
    private readonly TVStandMoveButton _moveLeft = new TVStandMoveButton(Core.Models.Images.ImageType.CompassMaskLarge_LeftActive);
    private readonly ColumnDefinition _leftCol = new ColumnDefinition();
    private readonly ColumnDefinition _rightCol = new ColumnDefinition();
    /// <summary>
    /// Null until OnViewLoading. Only one of these two controls is ever created, depending on
    /// IsFloorStand.
    /// </summary>
    private TVStandControl? _standControl;
    private TVMountControl? _mountControl;
    /// <summary>
    /// Last width handled, so OnSizeAllocated skips work when only the height changes.
    /// </summary>
    private double _width;

    /// <summary>
    /// Initializes a new instance of the StandBasePage class.
    /// </summary>
    /// <param name="model">model</param>
    public StandBasePage(StandBasePageModel model) : base(model)
    {
        _viewModel = model;

        SetupContainer();
        SetupInfoView();
        SetupMoveButtons();
    }

    protected TVStandMoveButton MoveRightButton => _moveRight;

    protected TVStandMoveButton MoveLeftButton => _moveLeft;

    protected TVStandControl? StandControl => _standControl;

    protected TVMountControl? MountControl => _mountControl;

    protected override void OnViewLoading()
    {
        base.OnViewLoading();

        // This is implemented on view loading instead og constructor to avoid multiple remove from
        // parent issues due to the popup. The standcontrol can only have one parent at the time.
        if (_standControl == null && _viewModel.IsFloorStand)
        {
            // Created at most once, because the null check keeps later loads from building a
            // second control.
            SetupStandControl();
        }

        if (_mountControl == null && !_viewModel.IsFloorStand)
        {
            SetupMountControl();
        }

        // Runs on every load, pairing with the Dispose calls in OnViewUnloading so the buttons can
        // be used again after the page comes back.
        _moveLeft.Init();
        _moveRight.Init();
    }

    protected override void OnViewUnloading()
    {
        base.OnViewUnloading();

        _moveLeft.Dispose();
        _moveRight.Dispose();
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // The columns are recalculated only when the width changes, for example on rotation.
        if (_width != width)
        {
            _width = width;
            // Width greater than height counts as landscape; a square size takes the portrait
            // branch and collapses the side columns.
            if (width > height)
            {
                // In landscape the middle column is held at 500 wide by splitting the rest evenly;
                // e.g. width 900 gives side columns of 200. Widths under 500 give a spacing of
                // zero.
                double spacing = Math.Max(0, (width - 500) / 2);
                _leftCol.Width = new GridLength(spacing);
                _rightCol.Width = new GridLength(spacing);
            }
            else
            {
                _leftCol.Width = new GridLength(0);
                _rightCol.Width = new GridLength(0);
            }
        }
    }

    private void SetupContainer()
    {
        // Both side columns start at zero until the first size allocation sets them.
        _leftCol.Width = new GridLength(0);
        _rightCol.Width = new GridLength(0);
        // The outer columns are the adjustable gutters; the star column takes the rest and holds
        // all content.
        _container.ColumnDefinitions = new ColumnDefinitionCollection
        {
            _leftCol,
            new ColumnDefinition { Width = GridLength.Star},
            _rightCol,
        };

        // Row 0 is the info text and row 2 the buttons, both sized to content; row 1, with the
        // angle control, takes the remaining height.
        _container.RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = GridLength.Auto},
            new RowDefinition { Height = GridLength.Star},
            new RowDefinition { Height = GridLength.Auto},
        };

        Container = _container;
    }

    private void SetupMoveButtons()
    {
        _moveRight.Margin = new Thickness(48, 0, 48, 34);
        _moveRight.HorizontalOptions = LayoutOptions.End;
        _moveRight.VerticalOptions = LayoutOptions.End;
        // Three commands per button: a single move, stop, and continuous move. Each forwards to
        // the model.
        _moveRight.MoveCommand = new RelayCommand(OnRightMove);
        _moveRight.StopCommand = new RelayCommand(OnStopMove);
        _moveRight.ContinousMoveCommand = new RelayCommand(OnContinousRightMove);
        _moveRight.SetBinding(IsEnabledProperty, nameof(_viewModel.MoveRightEnabled));
        // Both buttons share cell (1, 2); their End and Start horizontal options keep them on
        // opposite sides.
        _container.Add(_moveRight, 1, 2);

        _moveLeft.Margin = new Thickness(48, 0, 48, 34);
        _moveLeft.HorizontalOptions = LayoutOptions.Start;
        _moveLeft.VerticalOptions = LayoutOptions.End;
        _moveLeft.MoveCommand = new RelayCommand(OnLeftMove);
        _moveLeft.StopCommand = new RelayCommand(OnStopMove);
        _moveLeft.ContinousMoveCommand = new RelayCommand(OnContinousLeftMove);
        _moveLeft.SetBinding(IsEnabledProperty, nameof(_viewModel.MoveLeftEnabled));
        _container.Add(_moveLeft, 1, 2);
    }

    private void SetupInfoView()
    {
        _infoView.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.InfoText));
        _container.Add(_infoView, 1, 0);
    }

    private void SetupStandControl()
    {
        // The model's Product, IsLeft and IsCalibration values are read once here, so later
        // changes to them do not rebuild the control.
        _standControl = new TVStandControl(_viewModel.Product, _viewModel.IsLeft, _viewModel.IsCalibration, true);
        _standControl.VerticalOptions = LayoutOptions.Center;
        // The control's angle follows the model's CurrentAngle through the inherited binding
        // context.
        _standControl.SetBinding(TVStandControl.AngleProperty, nameof(_viewModel.CurrentAngle));
        _container.Add(_standControl, 1, 1);
    }

    private void SetupMountControl()
    {
        // add extra margin to avoid cropping of image on the Lotus legs
        _mountControl = new TVMountControl(_viewModel.Product, true);
        _mountControl.VerticalOptions = LayoutOptions.Center;
        _mountControl.Margin = new Thickness(16, 0, 16, 0);
        _mountControl.SetBinding(TVMountControl.AngleProperty, nameof(_viewModel.CurrentAngle));

        if (_viewModel.IsLeft)
        {
            // A 180° Y rotation with zero duration mirrors the mount at once for the left-side
            // case.
            _mountControl.RotateYTo(180, 0);
        }

        _container.Add(_mountControl, 1, 1);
    }

    private void OnRightMove()
    {
        // false marks the single-step move; OnContinousRightMove passes true for the held variant.
        _viewModel.MoveRightAsync(false);
    }

    private void OnContinousRightMove()
    {
        _viewModel.MoveRightAsync(true);
    }

    private void OnLeftMove()
    {
        _viewModel.MoveLeftAsync(false);
    }

    private void OnContinousLeftMove()
    {
        _viewModel.MoveLeftAsync(true);
    }

    private void OnStopMove()
    {
        // Both buttons share this stop handler, so stopping does not depend on which direction was
        // moving.
        _viewModel.StopMoveAsync();
    }
}
