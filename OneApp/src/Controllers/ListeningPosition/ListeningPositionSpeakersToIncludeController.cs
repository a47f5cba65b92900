/*
 * Builds the checkbox rows of speakers that can be included for one product's listening position,
 * then turns the ticked rows back into speaker group items plus flags about which speaker models
 * were chosen. CreateSpeakerListAsync must run first. It caches the internal or headphone outputs
 * and the connected external speakers in fields that GetListOfSpeakersToInclude reads later. Row
 * zero stands for the product itself and has an empty Id, while every other row carries one
 * external speaker's Id and type. The model flags are reset and recomputed on each call from
 * substring matches on the row's speaker type.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Output;
using OneApp.Logging;
using OneApp.ViewModels.Product.ListeningPosition;
using System.Collections.ObjectModel;
using OneApp.Controls.ViewModels.ListItems.ActionCell;

namespace OneApp.Controllers.ListeningPosition
{
    public class ListeningPositionSpeakersToIncludeController
    {
        private static ILogger _logger = LoggerFactory.CreateLogger(nameof(ListeningPositionSpeakersToIncludeController));

        private readonly IProduct _product;
        /// <summary>
        /// Internal and headphone outputs never get their own row; they are all included together
        /// through row zero.
        /// </summary>
        private List<OutputSpeaker> _internalSpeakers = new ();
        private List<OutputSpeaker> _externalSpeakers = new ();

        public ListeningPositionSpeakersToIncludeController(IProduct product)
        {
            _product = product;
        }

        public int AllExternalSpeakersNumber { get; private set; }

        public bool HasSpeakerWithDirectivity { get; private set; }

        public bool HasZaldelio50Or90 { get; private set; } = false;

        public bool HasZaldelio28 { get; private set; } = false;

        public bool HasZaldelio8 { get; private set; } = false;

        public async Task<List<SpeakersIncludedCheckboxViewModel>> CreateSpeakerListAsync(IProductList productList)
        {
            try
            {
                var speakers = await _product.Output.GetConnectedSpeakersAsync(true);
                // The collection-expression spread copies the filtered results into new lists,
                // replacing whatever an earlier call cached.
                _internalSpeakers = [.. speakers.Where(x => x.OutputType == OutputType.Headphone || x.OutputType == OutputType.Internal)];
                // An external speaker needs a non-empty type, one of the three external output
                // types and a Connected status to get a row.
                _externalSpeakers = [.. speakers.Where(x => !string.IsNullOrEmpty(x.Type)).Where(x => x.OutputType == OutputType.Soundbar || x.OutputType == OutputType.TVSpeaker || x.OutputType == OutputType.V17External).Where(x => x.Status == OutputStatus.Connected)];
                AllExternalSpeakersNumber = _externalSpeakers.Count;

                // The log lists every non-internal speaker, including ones the filter above
                // dropped, so the two can be compared.
                var speakersListLogString = speakers.Where(s => s.OutputType != OutputType.Headphone && s.OutputType != OutputType.Internal).Select(x => $"id: {x.Id} type: {x.Type} friendlyName: {x.FriendlyName} outputtype: {x.OutputType}").ToList();
                _logger.Info("speakersToInclude: \n " + string.Join("\n", speakersListLogString));

                var list = new List<SpeakersIncludedCheckboxViewModel>();

                foreach (var s in _externalSpeakers)
                {
                    var name = s.Type;
                    if (!string.IsNullOrEmpty(s.SerialNumber))
                    {
                        // The row name starts as the speaker type. It is replaced by the product
                        // list's friendly name when the serial number resolves to a product that
                        // has one.
                        name = productList.ResolveBySerialNumber(s.SerialNumber)?.ProductInfo?.FriendlyName ?? name;
                    }

                    // Every row starts ticked, and a null name becomes an empty title.
                    var speaker = new SpeakersIncludedCheckboxViewModel(name ?? string.Empty)
                    {
                        Id = s.Id,
                        SpeakerType = s.Type,
                        Value = true,
                    };
                    list.Add(speaker);
                }

                var insertSpeaker = new SpeakersIncludedCheckboxViewModel(_product.ProductType.DisplayName ?? string.Empty) { Id = string.Empty, Value = true };
                // The product row goes first with an empty Id. GetListOfSpeakersToInclude relies
                // on that position to pull in the internal speakers.
                list.Insert(0, insertSpeaker);

                return list;
            }
            catch (Exception e)
            {
                // On any exception this logs a warning and returns an empty list. Fields assigned
                // before the failure keep their new values.
                _logger.Warn($"something went wrong retrieving the speakers {e}");
            }

            return new List<SpeakersIncludedCheckboxViewModel>();
        }

        public List<SpeakerGroupSimpleItem> GetListOfSpeakersToInclude(ObservableCollection<ActionCellBaseViewModel> cells)
        {
            var speakersToInclude = new List<SpeakerGroupSimpleItem>();

            // The flags are cleared first so they describe only the cells passed to this call.
            HasZaldelio50Or90 = false;
            HasSpeakerWithDirectivity = false;
            HasZaldelio28 = false;
            HasZaldelio8 = false;

            // Only the first cell is treated as the product row. If it is not a ticked checkbox,
            // no internal speakers are added.
            var rowZero = cells.FirstOrDefault() as SpeakersIncludedCheckboxViewModel;
            if (rowZero != null && rowZero.Value)
            {
                speakersToInclude.AddRange(_internalSpeakers.Select(x => new SpeakerGroupSimpleItem(x.Id ?? string.Empty, x.Type ?? string.Empty)).ToList());
            }

            foreach (var cell in cells)
            {
                if (cell is SpeakersIncludedCheckboxViewModel spkCheckbox &&
                    spkCheckbox.Value)
                {
                    // The empty-Id product row adds nothing here, but it still goes through the
                    // type checks below.
                    if (!string.IsNullOrEmpty(spkCheckbox.Id))
                    {
                        // The item carries the row title, which is the resolved friendly name when
                        // one was found rather than the raw type.
                        speakersToInclude.Add(new SpeakerGroupSimpleItem(spkCheckbox.Id, spkCheckbox.Title ?? string.Empty));
                    }

                    // This is a substring match, so any type containing "50" or "90" counts, for
                    // example a type string holding "Zaldelio 50".
                    if (!HasZaldelio50Or90 && (spkCheckbox.SpeakerType?.Contains("50") == true || spkCheckbox.SpeakerType?.Contains("90") == true))
                    {
                        HasZaldelio50Or90 = true;
                        HasSpeakerWithDirectivity = true;
                    }

                    // This is a substring match, so any type string containing "28" sets the flag.
                    if (!HasZaldelio28 && spkCheckbox.SpeakerType?.Contains("28") == true)
                    {
                        HasZaldelio28 = true;
                        HasSpeakerWithDirectivity = true;
                    }

                    // Also a substring match: a type such as "Zaldelio 80" would contain "Zaldelio
                    // 8" as well.
                    if (!HasZaldelio8 && spkCheckbox.SpeakerType?.Contains("Zaldelio 8") == true)
                    {
                        HasZaldelio8 = true;
                        HasSpeakerWithDirectivity = true;
                    }

                    // These models only mark the selection as having directivity; they have no
                    // flag of their own.
                    if (spkCheckbox.SpeakerType?.Contains("Jalnoro A5") == true || spkCheckbox.SpeakerType?.Contains("Jalnoro Balance") == true)
                    {
                        HasSpeakerWithDirectivity = true;
                    }
                }
            }

            return speakersToInclude;
        }
    }
}
