/*
 * Builds a grouped list of phone contacts, with one group per key of the contact-us data and one
 * tappable cell per country in that group. The data come from the contact-us cache when it holds a
 * value. Otherwise they are downloaded through the app content client, parsed as JSON and stored
 * in the cache, so later loads skip the download. If anything throws while fetching or building, a
 * single fallback group with one fixed entry is added. Tapping a cell passes that cell's DTO to
 * OnClick, which opens the dialer.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Cloud;
using OneApp.Application.Interfaces.Cache;
using OneApp.Cloud.DTO.Support;
using OneApp.Controls;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Constants;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using System.Text.Json;

namespace OneApp.PageModels.Menu.Support;
public class MenuCallUsPageModel : ListArchetypeViewModel
{
    private static readonly ILogger _log = LoggerFactory.CreateLogger(nameof(MenuCallUsPageModel));
    private readonly Lazy<IExternalAppService> _externalAppService;
    private readonly IAppContentClient _appContentClient;
    private readonly IContactUsInformationCache _contactUsInformationCache;
    public MenuCallUsPageModel(Lazy<IExternalAppService> externalAppService, IAppContentClient appContentClient, IContactUsInformationCache contactUsInformationCache)
    {
        // The Groups layout makes GroupedList render each dictionary key as a section header.
        ListArchetypeType = ListArchetypeTypesEnum.Groups;
        _externalAppService = externalAppService;
        _appContentClient = appContentClient;
        _contactUsInformationCache = contactUsInformationCache;
        PageTitle = FeatureResources.AccountSettingsDealerCallUs;
    }

    protected override async Task OnDerivedLoadAsync()
    {
        // GetInformationAsync catches its own exceptions, so the loading scope is always disposed
        // after GroupedList is assigned.
        using (PageLoader.CreateLoadingScope())
        {
            GroupedList = await GetInformationAsync();
        }
    }

    private async Task<GroupListObservableCollection> GetInformationAsync()
    {
        // Groups added before an exception stay in the list, and the fallback group is appended
        // after them.
        GroupListObservableCollection groups = [];
        try
        {
            CallUsInformationDto? callus = await GetCallUsInformationDtoAsync();
            if (callus is not null)
            {
                // The DTO enumerates as key/list pairs. For example, a key holding two countries
                // produces one group of two cells.
                foreach (KeyValuePair<string, List<CallUsCountryInformationDto>> variable in callus)
                {
                    List<ActionCellBaseViewModel> countryModel = [];
                    foreach (CallUsCountryInformationDto country in variable.Value)
                    {
                        // Each cell carries its own DTO as the command parameter, so OnClick knows
                        // which number to dial.
                        countryModel.Add(new MultilineInfoActionCellViewModel(country.Country, country.Phone, country.Info, new RelayCommand<CallUsCountryInformationDto>(OnClick), country));
                    }
                    groups.Add(new GroupObservableCollection<ActionCellBaseViewModel>(variable.Key, countryModel));
                }
            }
        }
        catch (Exception ex)
        {
            groups.Add(AddGroupWithEuItemOnError());
            _log.Error(ex, "Error getting call us data");
        }

        return groups;
    }

    private async Task<CallUsInformationDto?> GetCallUsInformationDtoAsync()
    {
        // A null result means nothing has been cached yet, so the content is fetched.
        CallUsInformationDto? cache = _contactUsInformationCache.GetDto();
        if (cache is not null)
            return cache;
        // The StreamReader owns this stream and disposes it at the end of the method.
        Stream stream = await _appContentClient.GetContentAsync(SupportConstants.ContactUsUri);
        using StreamReader sr = new(stream, System.Text.Encoding.UTF8);
        string jsonString = await sr.ReadToEndAsync();
        // Case-insensitive matching lets JSON keys such as "phone" bind to Phone.
        JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = true };
        CallUsInformationDto? dto = JsonSerializer.Deserialize<CallUsInformationDto>(jsonString, options);
        // Only non-null results are cached. A body of "null" deserializes to null, so the next
        // load downloads again. Malformed JSON throws and reaches the catch in
        // GetInformationAsync.
        if (dto is not null)
        {
            _contactUsInformationCache.SetDto(dto);
        }

        return dto;
    }

    private GroupObservableCollection<ActionCellBaseViewModel> AddGroupWithEuItemOnError()
    {
        CallUsCountryInformationDto euLine = new()
        {
            Country = "EU Country (English support)",
            Info = "24/7",
            Phone = "+44 20 7946 0000"
        };
        MultilineInfoActionCellViewModel euCountryModel = new(euLine.Country, euLine.Phone, euLine.Info, new RelayCommand<CallUsCountryInformationDto>(OnClick), euLine);
        List<ActionCellBaseViewModel> groupItems = [euCountryModel];
        return new(FeatureResources.AccountSettingsLabelName, groupItems);
    }

    /// <summary>
    /// Numbers containing no digit at all are ignored. Otherwise spaces are stripped before
    /// dialing, so "+1 234" is passed as "+1234".
    /// </summary>
    private void OnClick(CallUsCountryInformationDto info)
    {
        if (info.Phone.Any(char.IsDigit))
        {
            _externalAppService.Value.OpenDialer(info.Phone.Replace(" ", string.Empty));
        }
    }
}
