/*
 * Shows gaming sound modes as equalizer presets. Each preset becomes a selectable cell that draws
 * its UI equalizer values, with a swipe action that opens the equalizer editor and, for deletable
 * presets, a second one that deletes it. The active mode is found by reading the device equalizer
 * and matching it against the loaded presets. Choosing a mode writes that preset's values to the
 * device. IsGamingMode marks this tile as the gaming variant of the sound modes tile.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Helpers;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Core.Enums;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Strings;
using OneApp.Styles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using OneApp.Utilities.Extensions;
using OneApp.Core.Constants.Product;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Constants.Product.Persistency;
using FFImageLoading.Maui;
using OneApp.Services;
using OneApp.Syrotec.Managers.Equalizer;
using OneApp.Styles.Resources;
using Button = Microsoft.Maui.Controls.Button;
using Grid = Microsoft.Maui.Controls.Grid;
using ImageButton = Microsoft.Maui.Controls.ImageButton;
using Switch = Microsoft.Maui.Controls.Switch;

namespace OneApp.ViewModels.ProductControl.Tiles
{
	public class ProductControlGamingSoundModesTileViewModel : ProductControlSoundModesTileViewModel
	{
		private List<int> _equalizer = new List<int>();
		private Color _color = RalvinexColors.RalvinexBlack;
		
		public ProductControlGamingSoundModesTileViewModel(IProduct product, int columns = 1) : base(product, columns)
		{
		}

		public List<int> Equalizer
		{
			get => _equalizer;
			set
			{
				Set(ref _equalizer, value);
			}
		}

		public Color Color
		{
			get => _color;
			set => Set(ref _color, value);
		}
		
		protected override bool IsGamingMode => true;

		/// <summary>
		/// Shows the preset's equalizer curve. A null preset, or one without equalizer data, gives
		/// an empty list rather than null.
		/// </summary>
		protected override void SetIcon(ToneTouchPresets info)
		{
			Equalizer = info?.Equalizer?.PickUIValues() ?? new List<int> { };
		}

		protected override SelectableCellViewModelBase CreateCell(ToneTouchPresets preset)
		{
			var name = preset.Name;
			var values = preset.Equalizer?.PickUIValues() ?? new List<int>();
			// The tune swipe item carries the preset id, so OpenSoundModeEdit can open that preset
			// in the equalizer editor.
			var cell = new SelectableEqualizerCellViewModel(name, values, null, null, preset, null,
				new List<SwipeItemViewModel>
				{
					new SwipeItemViewModel(FontImageEnum.TuneVertical, RalvinexColors.HighlightBlack, new RelayCommand<string>(OpenSoundModeEdit), preset.Id, true)
				});
			cell.IsSelected = preset.IsActive;
			cell.SelectedBackgroundColor = RalvinexColors.SelectedGrey;
			cell.SelectedTextColor = RalvinexColors.RalvinexWhite;

			// Only presets that allow deletion get the delete swipe item, and it passes the whole
			// preset to the delete prompt.
			if (preset.CanBeDeleted)
			{
				cell.RightSwipeItems.Add(new SwipeItemViewModel(FontImageEnum.Delete, RalvinexColors.HighlightRed, new RelayCommand<ToneTouchPresets>(PromptDeleteSoundModeAsync), preset, false));
			}

			return cell;
		}
		
		protected override void OpenSoundModeEdit(string presetId) => AppServices.Navigation.NavigateToEqualizer(Product.ProductInfo.JabberId, presetId);

		protected override async Task<ToneTouchPresets> GetCurrentActiveSoundModeAsync()
		{
			// Presets are loaded first so that the match below compares against the current list.
			await LoadSoundModesAsync();
			var equalizerManager = Product.Equalizer;
			if (equalizerManager != null)
			{
				var equalizerValues = await equalizerManager.GetEqualizerValuesAsync();
				// The comparison is element by element and in order. Device values {2,0,-1,0,3}
				// match only a preset whose UI values are exactly {2,0,-1,0,3}. The first such
				// preset wins, and presets without equalizer data are skipped.
				var matchedPreset = (await GetSoundModesAsync())
					.Where(p => p.Equalizer != null)
					.FirstOrDefault(p => equalizerValues.SequenceEqual(p.Equalizer.PickUIValues()));

				if (matchedPreset == null)
				{
					// A custom curve that matches no preset is reported as the default preset
					// carrying the device's values.
					return ToneTouchToListeningModeHelper.SetEqualizer(ToneTouchPresetsDefault, equalizerValues);
				}

				return matchedPreset;
			}

			// Without an equalizer manager, the default preset is returned with a flat curve of
			// five zero bands.
			return ToneTouchToListeningModeHelper.SetEqualizer(ToneTouchPresetsDefault,
				new List<int>() { 0, 0, 0, 0, 0 });
		}

		protected override async Task SetActiveSoundModeAsync(ToneTouchPresets preset)
		{
			// If the product has no equalizer or the preset has no equalizer data, nothing is
			// written and the active mode stays as it was.
			if (Product.Equalizer != null && preset.Equalizer != null)
			{
				await Product.Equalizer.SetEqualizerValuesAsync(preset.Equalizer.PickUIValues(), -1, true);
				// The active mode is updated only after the device write has completed.
				UpdateCurrentActiveSoundMode(preset);
			}
		}
	}
}
