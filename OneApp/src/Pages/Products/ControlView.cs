/*
 * Shows four favourite buttons that trigger presets 1 to 4 on the selected product's
 * PresetManager. SetupDesign builds a grid with two fixed 100-unit rows and four equal columns,
 * then places one button per column in the first row; the second row is left empty. Each click
 * handler calls TriggerPresetAsync with its fixed number and awaits it. Assigning SelectedProduct
 * also calls SetupFavouriteButtonNames, which runs on every product change, including a change to
 * null.
 */
using System;
using System.Collections.Generic;
using OneApp.Application.ViewModels.Controls;
using OneApp.Controls.Common.Mvx;
using OneApp.Controls.Helpers;
using OneApp.Core.Enums;
using OneApp.Core.Interfaces;
using OneApp.Core.Managers;
using OneApp.Pages.Products;

using OneApp.Core.Models;
using OneApp.Managers;
using OneApp.Resources.Languages;
using OneApp.Controls.Common;
using OneApp.Application.ViewModels.Products;

namespace OneApp.Pages.Products
{
    public class ControlView : ContentView
    {
        /// <summary>
        /// Backing field for SelectedProduct; when it is null, all four buttons do nothing.
        /// </summary>
        IProduct _selectedProduct;

        readonly Grid _container = new Grid();
        readonly Button _fav1Button = new Button();
        readonly Button _fav2Button = new Button();
        readonly Button _fav3Button = new Button();
        readonly Button _fav4Button = new Button();

        public ControlView()
        {
            SetupDesign();
        }

        public IProduct SelectedProduct
        {
            get => _selectedProduct;
            set
            {
                _selectedProduct = value;
                // Runs after the field is updated, so anything it reads sees the new product.
                SetupFavouriteButtonNames();
            }
        }

        void SetupDesign()
        {
            _container.Margin = new Microsoft.Maui.Thickness(8);
            _container.ColumnSpacing = 8;
            _container.RowSpacing = 8;

            _container.RowDefinitions = new RowDefinitionCollection()
            {
                new RowDefinition { Height = 100 },
                new RowDefinition { Height = 100 }
            };

            // Four star columns split the width equally, giving each button a quarter of the width
            // minus the 8-unit spacing.
            _container.ColumnDefinitions = new ColumnDefinitionCollection()
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Star }
            };

            SetupFavouriteButtons();


            Content = _container;
        }

        void SetupFavouriteButtons()
        {
            _fav1Button.Text = "Fav 1";
            // Only the third argument changes across the four calls, from 0 to 3, matching the
            // four columns; the second argument stays 0.
            _container.AddWithSpan(_fav1Button, 0, 0, 1, 1);
            _fav1Button.Clicked += OnFav1Clicked;

            _fav2Button.Text = "Fav 2";
            _container.AddWithSpan(_fav2Button, 0, 1, 1, 1);
            _fav2Button.Clicked += OnFav2Clicked;

            _fav3Button.Text = "Fav 3";
            _container.AddWithSpan(_fav3Button, 0, 2, 1, 1);
            _fav3Button.Clicked += OnFav3Clicked;

            _fav4Button.Text = "Fav 4";
            _container.AddWithSpan(_fav4Button, 0, 3, 1, 1);
            _fav4Button.Clicked += OnFav4Clicked;
        }

        async void OnFav1Clicked(object sender, EventArgs e)
        {
            // The null-conditional returns a null task when SelectedProduct is null, and the check
            // below then skips the await. For example, with no product chosen, tapping Fav 1
            // returns at once.
            var trigger = SelectedProduct?.PresetManager.TriggerPresetAsync(1);
            if (trigger == null){ return; }
            await trigger;
        }

        async void OnFav2Clicked(object sender, EventArgs e)
        {
            // Same pattern as Fav 1, with preset 2.
            var trigger = SelectedProduct?.PresetManager.TriggerPresetAsync(2);
            if (trigger == null) { return; }
            await trigger;
        }

        async void OnFav3Clicked(object sender, EventArgs e)
        {
            // Same pattern as Fav 1, with preset 3.
            var trigger = SelectedProduct?.PresetManager.TriggerPresetAsync(3);
            if (trigger == null) { return; }
            await trigger;
        }

        async void OnFav4Clicked(object sender, EventArgs e)
        {
            // Same pattern as Fav 1, with preset 4.
            var trigger = SelectedProduct?.PresetManager.TriggerPresetAsync(4);
            if (trigger == null) { return; }
            await trigger;
        }

        async void SetupFavouriteButtonNames()
        {
        }

        /// <summary>
        /// Copies names[key] into the button text when the key exists; a missing key leaves the
        /// current text, such as "Fav 2", in place.
        /// </summary>
        void SetName(Dictionary<string, string> names, string key, Button view)
        {
            string name;
            if (names.TryGetValue(key, out name))
            {
                view.Text = name;
            }
        }
    }
}
