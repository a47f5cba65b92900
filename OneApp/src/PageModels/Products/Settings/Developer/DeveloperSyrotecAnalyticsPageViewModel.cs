/*
 * Developer page that works on one product, resolved from the JabberId passed as a navigation
 * parameter. While the page is loaded, a loop refreshes a label with the case's connection state
 * every 2 seconds until unload clears its flag. Buttons connect a discovered case, read the case's
 * analytics into Items as display lines, upload them, delete them on the case, or run the full
 * analytics process. Every action first checks the shared _product field's type and the case's
 * IsConnected, and returns early when either check fails. Success paths that delete or process
 * data also clear Items.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec;
using OneApp.Syrotec.Api.Analytics;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Analytics;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Analytics;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Strings;
using System.Text;

namespace OneApp.PageModels.Products.Settings.Developer
{
    public class DeveloperSyrotecAnalyticsPageViewModel : PageViewModelBase
    {
        /// <summary>
        /// Navigation parameter that carries the product's JabberId; OnViewInitializedAsync reads
        /// it.
        /// </summary>
        public const string JabberIdParameterKey = "JabberIdParameterKey";

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeveloperSyrotecAnalyticsPageViewModel));
        private readonly IAppServices _appServices;
        private readonly IAppManagers _appManagers;

        /// <summary>
        /// Null when the id matches no product or a product not derived from
        /// SyrotecAndBaldwinProductBase; every action then returns early.
        /// </summary>
        private SyrotecAndBaldwinProductBase? _product;

        private List<string> _items = [];
        /// <summary>
        /// Set by PollForCaseState and cleared by OnUnloadAsync; the loop tests it only after each
        /// delay.
        /// </summary>
        private bool _isPollingCaseState;

        public DeveloperSyrotecAnalyticsPageViewModel(IAppServices appServices, IAppManagers appManagers)
        {
            PageTitle = DebugStrings.NoNeedForTranslation("Analytics");
            _appServices = appServices;
            _appManagers = appManagers;

            CaseStateAsTextViewModel = new LabelViewModel(true);
            InfoLabelViewModel = new LabelViewModel(true);

            InfoLabelViewModel.Text = DebugStrings.NoNeedForTranslation("Get analytics data...");
            LookForCaseButtonViewModel = new ButtonViewModel
            {
                Text = DebugStrings.NoNeedForTranslation("Connect case if any"),
                Command = new RelayCommand(async () => await LookForCaseAsync()),
            };

            GetCaseAnalyticsButtonViewModel = new ButtonViewModel
            {
                Text = DebugStrings.NoNeedForTranslation("Get case analytics"),
                Command = new RelayCommand(GetAnalyticsFromProductCase),
            };

            SendAnalyticsButtonViewModel = new ButtonViewModel
            {
                Text = DebugStrings.NoNeedForTranslation("Send analytics"),
                Command = new RelayCommand(SendAnalytics),
            };

            DeleteAnalyticsButtonViewModel = new ButtonViewModel
            {
                Text = DebugStrings.NoNeedForTranslation("Delete analytics"),
                Command = new RelayCommand(DeleteAnalytics),
            };

            PerformFullAnalyticsProcessCaseButtonViewModel = new ButtonViewModel
            {
                Text = DebugStrings.NoNeedForTranslation("Perform full analytics process"),
                Command = new RelayCommand(PerformFullAnalyticsProcess),
            };
        }

        public LabelViewModel CaseStateAsTextViewModel { get; }

        public LabelViewModel InfoLabelViewModel { get; }

        /// <summary>
        /// Updates always assign a whole new list through Set; editing the current list in place
        /// would bypass Set.
        /// </summary>
        public List<string> Items
        {
            get => _items;
            private set => Set(ref _items, value);
        }

        public ButtonViewModel LookForCaseButtonViewModel { get; }

        public ButtonViewModel GetCaseAnalyticsButtonViewModel { get; }

        public ButtonViewModel SendAnalyticsButtonViewModel { get; }

        public ButtonViewModel DeleteAnalyticsButtonViewModel { get; }

        public ButtonViewModel PerformFullAnalyticsProcessCaseButtonViewModel { get; }

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // The indexer throws if the parameter is missing, and `as` yields null for a product
            // of another type.
            _product = _appManagers.ProductList.ResolveByJabberId(parameters[JabberIdParameterKey]) as SyrotecAndBaldwinProductBase;

            return base.OnViewInitializedAsync(parameters);
        }

        protected override Task OnLoadAsync()
        {
            // Started without awaiting, so loading carries on while the loop keeps running.
            PollForCaseState();
            return base.OnLoadAsync();
        }

        protected override Task OnUnloadAsync()
        {
            _isPollingCaseState = false;
            return base.OnUnloadAsync();
        }

        private async void PollForCaseState()
        {
            try
            {
                _isPollingCaseState = true;
                // The flag is tested after each 2000 ms delay, so the loop ends within about 2
                // seconds of unload without writing the label again.
                do
                {
                    if (_product is ISyrotecProduct syrotecProduct)
                    {
                        // An exception here, for example from a null ProductCase, reaches the
                        // catch and ends the loop; polling starts again only on the next load.
                        var caseStateText = "Case:"
                            + " isConnected=" + syrotecProduct.SyrotecProductCaseManager.ProductCase.ConnectionManager.IsConnected
                            + ", serial=" + syrotecProduct.SyrotecProductCaseManager.ProductCase.RalvinexCaseBleProduct?.Serial
                            + ", isDiscoverable=" + syrotecProduct.SyrotecProductCaseManager.IsCaseDiscovered();

                        CaseStateAsTextViewModel.Text = caseStateText;
                    }

                    await Task.Delay(2000);
                }
                while (_isPollingCaseState);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Error while polling Case state");
            }
        }

        private async Task LookForCaseAsync()
        {
            if (_product is not ISyrotecProduct syrotecProduct)
            {
                return;
            }

            // Only the start is reported; the label is not changed when the connection attempt
            // ends.
            InfoLabelViewModel.Text = $"Is trying to connect to the case...";

            await syrotecProduct.SyrotecProductCaseManager.ConnectToDiscoveredCaseIfAnyAsync();
        }

        private async void GetAnalyticsFromProductCase()
        {
            try
            {
                // Tests the concrete SyrotecProduct, unlike the other actions that test
                // ISyrotecProduct, so other ISyrotecProduct types get no analytics here.
                if (_product is not SyrotecProduct syrotecProduct)
                {
                    return;
                }

                var analyticsTextLines = new List<string>();

                // A missing or disconnected case leaves the list empty, so the assignment below
                // clears any earlier output.
                if (syrotecProduct.SyrotecProductCaseManager.ProductCase is { IsConnected: true } productCase)
                {
                    if (productCase.AnalyticsManager is IProductAnalyticsManager analyticsManager)
                    {
                        analyticsTextLines = await GetAnalyticsAsync(analyticsManager);
                    }
                }

                Items = analyticsTextLines;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"An error occured while getting analytics");
            }
        }

        /// <summary>
        /// Returns display lines. On an exception it returns the lines gathered so far, and the
        /// info label shows the error instead of the finish text.
        /// </summary>
        private async Task<List<string>> GetAnalyticsAsync(IProductAnalyticsManager analyticsManager)
        {
            var items = new List<string>();
            try
            {
                var eventCount = 0;
                InfoLabelViewModel.Text = $"Getting analytics...";

                AnalyticsDataSet dataSet = await analyticsManager.GetAnalyticsDataSetAsync();

                if (dataSet.EncounteredAnError)
                {
                    items.Add("!!!Error getting analytics - not all might have been retrieved!!!");
                }

                // Example: two chunks holding 3 and 1 decoded events give a header, 3 event lines,
                // a second header, 1 event line, "RAW DATA" and two raw entries, so 9 lines and
                // eventCount 4. An error flag adds one leading line.
                foreach (AnalyticsData chunk in dataSet.DataChunks)
                {
                    items.Add("Chunk=" + chunk.ChunkNumber + " of " + dataSet.DataChunks.Count);

                    List<DecodedAnalyticsDataSetEvent> events = AnalyticsDataSetHelper.DecodeChunkDataToAnalyticEvents(chunk.Data);

                    foreach (var analyticEvent in events)
                    {
                        eventCount++;
                        items.Add($"timestamp={analyticEvent.Timestamp}, eventId={analyticEvent.EventId}, payload={analyticEvent.Payload}");
                    }
                }

                items.Add($"RAW DATA");
                foreach (AnalyticsData chunk in dataSet.DataChunks)
                {
                    var rawText = new StringBuilder();
                    // Each element of the chunk's data is joined with ", "; the entry spans two
                    // lines because both lines are added with AppendLine.
                    var dataString = string.Join(", ", chunk.Data);

                    rawText.AppendLine($"ChunkNumber={chunk.ChunkNumber}");
                    rawText.AppendLine($"Data={dataString}");

                    items.Add(rawText.ToString());
                }

                var finishText = $"Finished getting analytics; analyticEventCount={eventCount}";
                InfoLabelViewModel.Text = finishText;
                _logger.Info(finishText);
            }
            catch (Exception ex)
            {
                var errorMessage = $"An error occured while getting analytics";
                InfoLabelViewModel.Text = errorMessage;
                _logger.Error(ex, errorMessage);
            }

            return items;
        }

        private async void SendAnalytics()
        {
            try
            {

                if (_product is not ISyrotecProduct syrotecProduct)
                {
                    return;
                }

                if (syrotecProduct.SyrotecProductCaseManager.ProductCase is { IsConnected: true } productCase)
                {
                    // Needs the concrete SyrotecProductCaseAnalyticsManager, which provides the
                    // upload; another manager type or a disconnected case ends here without any
                    // message.
                    if (productCase.AnalyticsManager is SyrotecProductCaseAnalyticsManager analyticsManager)
                    {
                        // The read is awaited before .Result is used; the second .Result reuses
                        // the finished task and does not read again.
                        Task<AnalyticsDataSet> dataSetTask = analyticsManager.GetAnalyticsDataSetAsync();
                        await dataSetTask;

                        // A data set flagged with an error is never uploaded; the user is told and
                        // the method stops.
                        if (dataSetTask.Result.EncounteredAnError)
                        {
                            await _appServices.Dialog.ShowMessageAsync(DebugStrings.NoNeedForTranslation("Data has an error, and we won't send it."));
                            return;
                        }

                        // Uploads the data combined from all chunks; a false result is reported as
                        // not sent.
                        if (!await analyticsManager.UploadAdaptiveBatteryAnalyticsAsync(dataSetTask.Result.DataFromAllChunks))
                        {
                            await _appServices.Dialog.ShowMessageAsync(DebugStrings.NoNeedForTranslation("Data was not sent."));
                            return;
                        }

                        await _appServices.Dialog.ShowMessageAsync(DebugStrings.NoNeedForTranslation("All data was sent"));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"An error occured while showing notification");
            }
        }

        private async void DeleteAnalytics()
        {
            try
            {
                if (_product is not ISyrotecProduct syrotecProduct)
                {
                    return;
                }

                // Confirmation comes before the case check, so a confirmed delete with a
                // disconnected case does nothing and shows no message.
                var warningCanceled = !await _appServices.Dialog.ShowPromptAsync(DebugStrings.NoNeedForTranslation("Are you sure you want to delete analytics?"), null, DebugStrings.NoNeedForTranslation("Delete analytics"));

                if (warningCanceled)
                {
                    return;
                }

                if (syrotecProduct.SyrotecProductCaseManager.ProductCase is { IsConnected: true } productCase)
                {
                    if (productCase.AnalyticsManager is IProductAnalyticsManager analyticsManager)
                    {
                        var result = await analyticsManager.TriggerDeleteAnalyticsDataSetAsync();

                        if (!result)
                        {
                            await _appServices.Dialog.ShowMessageAsync(DebugStrings.NoNeedForTranslation("Failed to delete analytics data"));
                            return;
                        }

                        // The shown analytics are cleared only after the case reports a successful
                        // delete.
                        Items = [];
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"An error occured while trying to delete analytics");
            }
        }

        private async void PerformFullAnalyticsProcess()
        {
            // This type check sits outside the try and logs, whereas the other actions return
            // silently.
            if (_product is not ISyrotecProduct syrotecProduct)
            {
                _logger.Error("not syrotec product");
                return;
            }

            try
            {
                if (syrotecProduct.SyrotecProductCaseManager.ProductCase is { IsConnected: true } productCase)
                {
                    if (productCase.AnalyticsManager is SyrotecProductCaseAnalyticsManager analyticsManager)
                    {
                        var result = await analyticsManager.PerformAnalyticsProcessAsync();
                        // On failure Items keep their content; only success clears them.
                        if (!result)
                        {
                            await _appServices.Dialog.ShowMessageAsync(DebugStrings.NoNeedForTranslation("Failed to perform analytic process"));
                            return;
                        }

                        await _appServices.Dialog.ShowMessageAsync(DebugStrings.NoNeedForTranslation("Successfully performed analytics process"));
                        Items = [];
                        return;
                    }
                }

                // Reached when the case is missing or disconnected, or its manager is not
                // SyrotecProductCaseAnalyticsManager.
                await _appServices.Dialog.ShowMessageAsync(DebugStrings.NoNeedForTranslation("Case is not in a state to do analytics"));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"An error occured while performing full analytics");
            }
        }
    }
}
