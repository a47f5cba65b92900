/*
 * Shows a rounded grey strip of tappable segments in equal-width columns and highlights one at a
 * time. AddSegment builds each segment's border, two labels and optional icon, stores them by
 * title and routes taps to OnTap. Setting SelectedSegment and tapping both reach SetSelected,
 * which restores the previous segment and gives the new one a white background with a grid holding
 * its second label and icon. A segment whose title already equals SelectedSegment is highlighted
 * as it is added.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;
using OneApp.Styles;

using Colors = Microsoft.Maui.Graphics.Colors;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.Tabbars;

public class SegmentedControl : Border
{
	public static readonly BindableProperty SelectedSegmentProperty = BindableProperty.Create(nameof(SelectedSegment), typeof(string), typeof(SegmentedControl), default(string), propertyChanged: OnSelectedSegmentChanged);
	private readonly Grid _container;
	/// <summary>
	/// Keyed by title. The first label is the border's content while unselected; the second label
	/// and the icon fill the grid while selected.
	/// </summary>
	private readonly Dictionary<string, (Border Border, LabelBase LabelOnWhite, LabelBase LabelOnBlack, FontImageEnum? Icon)>  _segments;
	/// <summary>
	/// The highlighted segment, or null before any selection; SetSelected reverts it before
	/// highlighting another.
	/// </summary>
	private (Border Border, LabelBase Label, LabelBase RegularLabel, FontImageEnum? Icon)? _activeFrame;

	public SegmentedControl()
	{
		_container = new Grid();
		_segments = new Dictionary<string, (Border Border, LabelBase Label, LabelBase RegularLabel, FontImageEnum? Icon)>();
		
		VerticalOptions = LayoutOptions.Start;
		StrokeThickness = 0;
		StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(12) };
		HeightRequest = 48;
		Padding = new Thickness(0);
		Background = RalvinexColors.ActionGrey;
		SetupContainer();
	}

	public string SelectedSegment
	{
		get => (string)GetValue(SelectedSegmentProperty);
		set => SetValue(SelectedSegmentProperty, value);
	}

	public Command<string>? OnTapCommand { get; set; }
	
	public void AddSegment(string segmentTitle, FontImageEnum? icon = null)
	{
		var border = new Border();
		
		var label = new B11Label
		{
			TextColor = RalvinexColors.RalvinexBlack,
			Text = segmentTitle,
			VerticalOptions = LayoutOptions.Center,
			HorizontalTextAlignment = TextAlignment.Center
		};
		
		var regularLabel = new B12Label
		{
			TextColor = RalvinexColors.RalvinexBlack,
			Text = segmentTitle,
			VerticalOptions = LayoutOptions.Center,
			HorizontalTextAlignment = TextAlignment.Center
		};

		border.Padding = new Thickness(0);
		border.BackgroundColor = RalvinexColors.Transparent;
		border.StrokeThickness = 0;
		border.StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(10) };
		border.HorizontalOptions = LayoutOptions.Fill;
		border.Margin = new Thickness(4);
		border.Content = label;
		
		var gesture = new TapGestureRecognizer
		{
			CommandParameter = segmentTitle,
			Command = new RelayCommand<string>(OnTap)
		};
		border.GestureRecognizers.Add(gesture);
		border.SetAndroidAction(() => OnTap(segmentTitle));
		border.SetBinding(AccessibilityBehaviour.DescriptionProperty, new Binding(nameof(label.Text), source: label));

		var value = (border, label, regularLabel, icon);
		// Setting SelectedSegment before its segment exists matches nothing, so the highlight is
		// applied here instead.
		if (segmentTitle == SelectedSegment)
		{
			SetSelected(value);
		}
		
		// A repeated title makes Dictionary.Add throw.
		_segments.Add(segmentTitle, value);
		_container.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
		// The child count before adding equals the new column's index, so the third segment lands
		// in column 2.
		_container.Add(border, column: _container.Children.Count);
		
	}
	
	private static void OnSelectedSegmentChanged(BindableObject bindable, object oldValue, object newValue)
	{
		// A null value passes this check and leaves the current highlight as it is.
		if (bindable is SegmentedControl segmentedControl && newValue is string selectedSegment)
		{
			segmentedControl.SetSelected(selectedSegment);
		}
	}
	
	private void SetupContainer()
	{
		_container.ColumnSpacing = 0;
		_container.HeightRequest = 48;
		
		Content = _container;
	}
	
	private bool SetSelected(string segmentedTitle)
	{
		// When no key matches, FirstOrDefault yields a default pair whose Key is null.
		var newSelectedControl = _segments.FirstOrDefault(x => x.Key == segmentedTitle);
		if(newSelectedControl.Key != null)
		{
			SetSelected(newSelectedControl.Value);
			return true;
		}
		return false;
	}

	private void SetSelected((Border Border, LabelBase Label, LabelBase RegularLabel, FontImageEnum? Icon) segmentViews)
	{
		if (_activeFrame != null)
		{
			_activeFrame.Value.Border.BackgroundColor = RalvinexColors.Transparent;
			if (_activeFrame.Value.Label.Parent is Layout previousParentLayout)
			{
				previousParentLayout.Children.Remove(_activeFrame.Value.Label);
			}
			_activeFrame.Value.Border.Content = _activeFrame.Value.Label;

			_activeFrame = null;
		}

		// After an earlier selection this label still sits in that grid, and a view can have only
		// one parent.
		if (segmentViews.RegularLabel.Parent is Layout parentLayout)
		{
			parentLayout.Children.Remove(segmentViews.RegularLabel);
		}

		// A new grid is built on every selection; the previous one is dropped with its icon.
		var grid = new Grid
		{
			ColumnDefinitions =
			{
				new ColumnDefinition { Width = GridLength.Auto },
				new ColumnDefinition { Width = GridLength.Auto }
			},
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.Center
		};
		
		grid.Add(segmentViews.RegularLabel, 0, 0);

		if (segmentViews.Icon != null)
			grid.Add(new FontImageView
			{
				FontImage = segmentViews.Icon.Value,
				WidthRequest = 24,
				HeightRequest = 24,
				HorizontalOptions = LayoutOptions.Start,
				Margin = new Thickness(4, 0),
				InputTransparent = true
			}, column: 1);
		segmentViews.Border.BackgroundColor = Colors.White;
		segmentViews.Border.Content = grid;
		
		_activeFrame = segmentViews;
	}

	private void OnTap(string segmentTitle)
	{
		// An unknown title changes nothing and fires no command. Assigning SelectedSegment runs
		// the change callback, so the grid is rebuilt again, and the command runs after.
		if (SetSelected(segmentTitle))
		{
			SelectedSegment = segmentTitle;
			OnTapCommand?.Execute(segmentTitle);
		}
	}
}
