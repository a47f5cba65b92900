/*
 * Builds a scrolling vertical stack with bound body text, a product image and a grid holding one
 * port view per connection view model. The setup calls in the constructor run in a fixed order,
 * and that order is the stacking order on screen. When the page's view loads or unloads, the page
 * calls Load or Unload on every port view it created.
 */
using OneApp.Application.Factories;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ConnectedSpeakers;
using OneApp.Styles;
using OneApp.ViewModels.ConnectedSpeakers;
using OneApp.Views.ConnectedSpeakers;

namespace OneApp.Pages.ConnectedSpeakers;

internal class PortsConnectedPageBase: FixedArchetype
{
	private ScrollView _container = new ScrollView();
	private StackLayout _stack= new StackLayout();
	private Grid _portContainer = new ();
	/// <summary>
	/// Counts the ports added so far; AddPort also uses it as the grid column for the next port.
	/// </summary>
	private int _portNumber;
	private PortsConnectedPageModelBase _viewModel;
	private List<PowerLinkSpeakerPortView> _ports = new();

	public PortsConnectedPageBase(PortsConnectedPageModelBase model) : base(model)
	{
		_viewModel = model;

		SetupContainer();
		SetupBodyText();
		SetupProductImage();
		SetupPortsContainer();
	}

	protected override void OnViewLoading()
	{
		base.OnViewLoading();
		// Forwards the load to each port view after the base handling has run.
		foreach (var port in _ports)
		{
			port.Load();
		}
	}

	protected override void OnViewUnloading()
	{
		base.OnViewUnloading();
		foreach (var port in _ports)
		{
			port.Unload();
		}
	}

	private void SetupContainer()
	{
		Container = _container;
		_container.Content = _stack;
		_container.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
		_stack.Spacing = 0;
	}

	private void SetupBodyText()
	{
		var description = new BodyTextView();
		description.SetBinding(BodyTextView.TextProperty, nameof(PortsConnectedPageModelBase.SubHeaderText));

		_stack.Children.Add(description);
	}

	private void SetupProductImage()
	{
		var image = new CustomImage()
		{
			ProductImage = Core.Models.Images.ProductImageType.PLS_ProductPage,
			Margin = new Thickness(32)
		};

		// The image type is chosen once, from ProductType as it is during construction;
		// ProductType itself is also bound below.
		if (_viewModel.ProductType == ProductTypeFactory.AllProducts.CA44)
		{
			image.ProductImage = Core.Models.Images.ProductImageType.Symphony_ProductPage;
		}
		else
		{
			image.ProductImage = Core.Models.Images.ProductImageType.PLS_ProductPage;
		}

		image.SetBinding(CustomImage.ProductTypeProperty, nameof(PortsConnectedPageModelBase.ProductType));

		_stack.Children.Add(image);
	}

	private void SetupPortsContainer()
	{
		_portContainer.ColumnSpacing = 0;
		// Starts with two Star columns. Each AddPort inserts a fixed 88-wide column at index 1,
		// between the two Stars, so the ports stay centered. With two ports the columns are Star,
		// 88, 88, Star, and the ports sit in columns 1 and 2.
		_portContainer.ColumnDefinitions = new ColumnDefinitionCollection()
		{
			new ColumnDefinition()
			{
				Width = GridLength.Star
			},
			new ColumnDefinition()
			{
				Width = GridLength.Star
			}
		};

		_stack.Children.Add(_portContainer);

		// The port view models are read only here, during construction.
		foreach (var port in _viewModel.PowerLinkConnectionControlViewModels)
		{
			AddPort(port);
		}
	}

	private void AddPort(PowerLinkConnectionControlViewModel viewModel)
	{
		// Inserting at index 1 before incrementing _portNumber means the new port always lands in
		// an 88 column.
		_portContainer.ColumnDefinitions.Insert(1, new ColumnDefinition { Width = 88 });
		_portNumber++;
		var portView = new PowerLinkSpeakerPortView(viewModel);
		_ports.Add(portView);
		_portContainer.Add(portView, _portNumber, 0);
	}
}
