/*
 * Builds the lists of selectable input sources for a product's player. SetSourcesAsync first
 * replaces all three lists with new empty ones. It then adds names to or removes names from a copy
 * of the base whitelist, based on what the product reports. Finally it asks the product for its
 * remote sources and splits the returned tuple into TV, music and remote music lists. The getters
 * expose whichever lists the latest call created, and they stay null until SetSourcesAsync has run
 * once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Extensions;
using OneApp.Logging;
using OneApp.Logging.Categories;
using OneApp.Mozart.Models;

namespace OneApp.ViewModels.Player.Controller
{
    public class PlayerSourcesController
    {
        private List<SelectableCellViewModelBase> _tvSources;
        private List<SelectableCellViewModelBase> _musicSources;
        /// <summary>
        /// Base names; SetSourcesAsync makes its additions and removals on a copy of this
        /// list.
        /// </summary>
        private readonly List<string> _sourceWhiteList = new List<string>
            { "lineIn", "usbIn", "spdif", "toslink", "cd", "ph", "tp", "aux" };

        private IProduct _product;
        private IFeatureFlagManager _featureFlagManager; 
        private List<SelectableCellViewModelBase> _remoteMusicSources;

        public PlayerSourcesController(IProduct product, IFeatureFlagManager featureFlagManager)
        {
            _product = product;
            _featureFlagManager = featureFlagManager;
        }

        public List<SelectableCellViewModelBase> TVSources => _tvSources;
        public List<SelectableCellViewModelBase> MusicSources => _musicSources;
        public List<SelectableCellViewModelBase> RemoteMusicSources => _remoteMusicSources;
        /// <summary>
        /// If SetSourcesAsync has not run yet, both lists are null, each comparison is null &gt; 0,
        /// and so the result is false. Remote music sources are not counted here.
        /// </summary>
        public bool HasMoreSources => TVSources?.Count() > 0 || MusicSources?.Count() > 0;

        public async Task SetSourcesAsync()
        {
            // The lists are replaced rather than cleared. A reference taken before this call keeps
            // its old contents, and while the awaits below are pending the properties expose empty
            // lists.
            _tvSources = new List<SelectableCellViewModelBase>();
            _musicSources = new List<SelectableCellViewModelBase>();
            _remoteMusicSources = new List<SelectableCellViewModelBase>();

            // A null or portable product returns here with all three lists empty, so
            // HasMoreSources becomes false.
            if (_product == null || _product.IsPortableProduct)
            {
                return;
            }

            // A copy of the whitelist is changed, so repeated calls start from the base names.
            var sourceWhiteList = new List<string>(_sourceWhiteList);
            if (await _product.Sources.IsClassicsAdapterConnectedAsync())
            {
                // When a classics adapter is connected, it takes the place of "usbIn" in the
                // whitelist.
                sourceWhiteList.Add("classicsAdapter");
                sourceWhiteList.Remove("usbIn");
            }

            if (_product is IMozartProduct)
            {
                sourceWhiteList.Add("netRadio");
                // "deezer" is added only when the queue behaviour holds at least one entry and the
                // combined music source flag is on. A null NewPlayback or a null queue value
                // compares unequal to true and skips it.
                if (_product.NewPlayback?.QueueBehavior.Value?.Any() == true && _featureFlagManager.CombinedMusicSourceEnabled(EvaluationContext.WithoutProductContext))
                {
                    sourceWhiteList.Add("deezer");
                }
            }

            // Item1 goes to the TV sources, Item2 to the music sources and Item3 to the remote
            // music sources.
            var remoteSources = await _product.GetRemoteSourcesAsync(sourceWhiteList);
            _tvSources.AddRange(remoteSources.Item1);
            _musicSources.AddRange(remoteSources.Item2);
            _remoteMusicSources.AddRange(remoteSources.Item3);
        }
    }
}
