/*
 * Renders a collapsible group header row with a title bound to GroupName and an arrow in a fixed
 * 32-wide column. The arrow points up while the group is shown and down when it is collapsed.
 * Tapping anywhere on the row runs the group's TapCommand with the group itself as the parameter.
 * When IsHeaderVisible is false, a trigger collapses the row's height to 0 so it leaves no gap.
 */
using Microsoft.Maui.Controls;
using MyProductsGroupHeaderViewModel = OneApp.ViewModels.ProductSelect.ProductLocationGroup;
using OneApp.Controls.Converters;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.ViewModels.ProductSelect;

namespace OneApp.Views.ProductSelect;

public class MyProductsGroupHeaderCell : Grid
{
	private readonly TapGestureRecognizer _tapGesture = new();
	private FontImageView _icon;

	public MyProductsGroupHeaderCell()
	{
		SetupTapGesture();
		SetupVisibilityTrigger();
		SetupSelf();
		SetupDesign();

		// Copies the context's IsGroupVisible into the bindable property below; OneWay means the
		// source flows in, but changes here don't go back.
		this.SetBinding(IsGroupVisibleProperty, nameof(IsGroupVisible));
	}
	
	public bool IsGroupVisible
	{
		get => (bool)GetValue(IsGroupVisibleProperty);
		set => SetValue(IsGroupVisibleProperty, value);
	}

	/// <summary>
	/// Defaults to true, matching the expanded state, until the binding supplies a value.
	/// </summary>
	public static readonly BindableProperty IsGroupVisibleProperty = BindableProperty.Create(
		nameof(IsGroupVisible), 
		typeof(bool), 
		typeof(MyProductsGroupHeaderCell), 
		true, 
		BindingMode.OneWay);

	private void SetupTapGesture()
	{
		_tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(MyProductsGroupHeaderViewModel.TapCommand));
        // Path "." passes the whole binding context, the group object, to TapCommand rather than
        // one of its properties.
        _tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
		GestureRecognizers.Add(_tapGesture);
	}

	private void SetupVisibilityTrigger()
	{
		this.SetBinding(IsVisibleProperty, nameof(MyProductsGroupHeaderViewModel.IsHeaderVisible));
		
		// A hidden row would still claim the 52 from SetupSelf. The setter drops HeightRequest to
		// 0, and MAUI undoes the setter when IsVisible turns true again.
		var visibilityTrigger = new Trigger(typeof(Grid))
		{
			Property = IsVisibleProperty,
			Value = false,
			Setters = { new Setter { Property = HeightRequestProperty, Value = 0 } }
		};
		Triggers.Add(visibilityTrigger);
	}

	private void SetupDesign()
	{
		var titleLabel = 
			new B12Label
			{
				Margin = new Thickness(0, 8, 0, 8)
			};
		titleLabel.SetBinding(Label.TextProperty, nameof(MyProductsGroupHeaderViewModel.GroupName));
		Children.Add(titleLabel);
		
		_icon = new FontImageView
		{
			WidthRequest = 32,
			HeightRequest = 32,
			VerticalOptions = LayoutOptions.Start,
			Margin = new Thickness(8, 8, 8, 0),
		};

		// Binds straight to the context's IsGroupVisible, not to this cell's property, so true
		// gives ArrowUp and false gives ArrowDown.
		_icon.SetBinding(FontImageView.FontImageProperty, new Binding(nameof(MyProductsGroupHeaderViewModel.IsGroupVisible),
			converter: new ObjectToObjectConverter(true)
			{
				TrueObject = Core.Models.FontImage.FontImageEnum.ArrowUp,
				FalseObject = Core.Models.FontImage.FontImageEnum.ArrowDown
			}));

		Grid.SetColumn(_icon, 1);
		Children.Add(_icon);
	}

	private void SetupSelf()
	{
		HeightRequest = 52;

		ColumnDefinitions = new ColumnDefinitionCollection
		{ 
			new ColumnDefinition { Width = GridLength.Star },
			new ColumnDefinition { Width = 32 }
		};
		RowDefinitions = new RowDefinitionCollection
		{
			new RowDefinition { Height = 52 }
		};
	}
}
