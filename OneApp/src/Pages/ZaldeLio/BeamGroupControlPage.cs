/*
 * Shows a non-looping carousel with one BeamControlPage per item in BeamControls, and indicator
 * dots in a fixed row below it.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ZaldeLio;
using OneApp.Styles;
using OneApp.Views.ZaldeLio;

namespace OneApp.Pages.ZaldeLio;

public class BeamGroupControlPage : FixedArchetype
{
	public BeamGroupControlPage(BeamGroupControlViewModel viewModel) : base(viewModel)
	{
		BindingContext = viewModel;
		// Set before InitializeUI, which reads BeamControls through this property.
		ViewModel = viewModel;

		// The title is copied once and is not bound.
		Title = viewModel.PageTitle;

		InitializeUI();
	}

	public BeamGroupControlViewModel ViewModel { get; }
	/// <summary>
	/// The field initializer runs before the constructor body, so the carousel already exists when
	/// InitializeUI runs.
	/// </summary>
	CarouselView _carouselView = new CarouselView();

	void InitializeUI()
	{
		var indicatorView = new IndicatorView
		{
			IndicatorSize = 6,
			IndicatorColor = RalvinexColors.ActionGrey,
			SelectedIndicatorColor = RalvinexColors.RalvinexYellow,
			HorizontalOptions = LayoutOptions.Center
		};

		_carouselView.ItemTemplate = new DataTemplate(typeof(BeamControlPage));
		_carouselView.ItemsSource = ViewModel.BeamControls;
		_carouselView.IndicatorView = indicatorView;
		_carouselView.Loop = false;
		_carouselView.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;

		var grid = new Grid() { VerticalOptions = LayoutOptions.Fill };
		grid.AddRowDefinition(new RowDefinition(GridLength.Star));
		// The carousel takes the Star row and the indicator gets a fixed 20-unit row.
		grid.AddRowDefinition(new RowDefinition(20));

		grid.AddWithSpan(_carouselView,row: 0,column: 0, rowSpan: 1, columnSpan: 1);
		grid.AddWithSpan(indicatorView, row: 1, column: 0, rowSpan: 1, columnSpan: 1);

		Container = grid;
	}
}
