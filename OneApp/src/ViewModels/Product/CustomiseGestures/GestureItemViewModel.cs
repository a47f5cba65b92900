/*
 * Presents one gesture-to-action mapping as a list item, showing a localized title, action text
 * and icon taken from the current GestureMapping. The title rule depends on the product type.
 */
using System.Collections.Generic;
using System.Windows.Input;
using OneApp.Application.Factories;
using OneApp.Core.Enums;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Extensions;

namespace OneApp.ViewModels.Product.CustomiseGestures;

public class GestureItemViewModel : ViewModelBase
{
	private readonly List<GestureAction> _availableActions;
	private readonly IProduct _product;
		
	private GestureMapping _mapping;
	private bool _isSelected;

	public GestureItemViewModel(SectionEnum sectionEnum, GestureMapping mapping, List<GestureAction> availableActions, IProduct product)
	{
		SectionEnum = sectionEnum;

		_mapping = mapping;
		_availableActions = availableActions;
		_product = product;
	}

	public SectionEnum SectionEnum { get; }

	/// <summary>
	/// For DH2 products, every component except DoubleTap shows the mapping's context, and
	/// DoubleTap shows the component. All other products, or a null product, show the component.
	/// </summary>
	public string Title => _product?.ProductType == ProductTypeFactory.AllProducts.DH2
		? Mapping.Component != GestureComponent.DoubleTap
			? Mapping.Context.Localize()
			: Mapping.Component.Localize()
		: Mapping.Component.Localize();

	public string Value => Mapping.Action.Localize();

	public ImageType? Icon => Mapping.Gesture.GetIcon();

	internal GestureMapping Mapping
	{
		get => _mapping;
		set
		{
			// Value is derived from Mapping, so its change notification is raised only when Set
			// reports that the mapping actually changed.
			if (Set(ref _mapping, value))
			{
				RaisePropertyChanged(nameof(Value));
			}
		}
	}

	public ICommand SelectCommand { get; }

	/// <summary>
	/// A null list counts as 0, so this is true only when there are two or more actions.
	/// </summary>
	public bool HasMultipleAvailableActions => (_availableActions?.Count ?? 0) >= 2;

	public bool IsSelected
	{
		get => _isSelected;
		private set => Set(ref _isSelected, value);
	}
}
