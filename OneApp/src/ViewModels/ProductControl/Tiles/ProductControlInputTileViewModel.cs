/*
 * Shows the product's active input source and lets the user switch it. OnLoad subscribes to the
 * product's active-source and source-list streams on the main UI context, which keeps the stored
 * list and the displayed Value current. OnUnload disposes those subscriptions. Pressing the tile
 * builds a sheet from the last received source list. If the user picks a source and the product
 * accepts it, the tile shows that source's name.
 */
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.FontImage;
using OneApp.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using OneApp.Core.Models.Product.Source;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.ViewModels.ProductControl.Tiles
{
    public class ProductControlInputTileViewModel : ProductControlTileViewModel
    {
        private List<Source> _sources;
        private Source _activeSource;
        /// <summary>
        /// Holds the subscriptions made in OnLoad so that OnUnload can dispose them.
        /// </summary>
        private List<IDisposable> _disposables = new List<IDisposable>();

        public ProductControlInputTileViewModel(IProduct product, int column) : base(product, column)
        {
            this.Title = FeatureResources.PageTitleZaldeLioInput;
            FontImage = FontImageEnum.Input;
        }

        public override bool LongPressEnabled => false;

        public override async void OnTilePressed(Rect? originBounds = null)
        {
            // Until the first successful source-list observation arrives, _sources is null and no
            // sheet is shown.
            var sourceCells = _sources?.Select(x => new SelectableCellViewModel(x.SourceName, null, null, x));
            if (sourceCells != null)
            {
                var group = new SelectableCellGroupViewModel(new ObservableCollection<SelectableCellViewModelBase>(sourceCells));
                var model = new HeroListSheetModel(FeatureResources.PageTitleZaldeLioInput, null, null,
                    new List<SelectableCellGroupViewModel> { group }, null);

                var result = await SheetManager.DisplayHeroListSheetAsync(model);
                // Value changes only when a source was picked and SetSourceAsync returned true.
                // Dismissing the sheet or a rejected switch leaves Value unchanged.
                if (result?.IdentificationObject is Source source && await Product.Sources.SetSourceAsync(source))
                {
                    Value = source.SourceName;
                }
            }

            // The base handler runs whether or not a sheet was shown.
            base.OnTilePressed();
        }
        
        public override void OnLoad()
        {
            // Both callbacks are observed on the main context because they change state the UI
            // reads.
            _disposables.Add(Product.Sources.ActiveSourceObservable.ObserveOn(UiContext.MainContext)
                .GuardedSubscribe(ActiveSourceChanged));
            _disposables.Add(Product.Sources.SourceListObservable.ObserveOn(UiContext.MainContext)
                .GuardedSubscribe(SourceListChanged));

            base.OnLoad();
        }

        public override void OnUnload()
        {
            foreach (var disposable in _disposables)
            {
                disposable.Dispose();
            }
            // Clearing after disposal stops a later OnUnload from disposing the same subscriptions
            // again, and a reload starts with an empty list.
            _disposables.Clear();
            base.OnUnload();
        }

        private void SourceListChanged(Observation<List<Source>> obj)
        {
            // Null or failed observations are ignored, so the previously received list is kept.
            if (obj == null || !obj.IsSuccessful)
                return;

             _sources = obj.Result;
        }

        private void ActiveSourceChanged(Observation<Source> playbackObservation)
        {
            if (playbackObservation == null || !playbackObservation.IsSuccessful)
                return;

            _activeSource = playbackObservation.Result;
            // The stored source's name becomes the tile's displayed Value.
            Value = _activeSource.SourceName;
        }
    }
}
