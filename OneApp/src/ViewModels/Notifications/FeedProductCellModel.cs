using System.Windows.Input;
using OneApp.Core.Models;

namespace OneApp.ViewModels.Notifications;

/// <summary>
/// What a FeedProductCell shows of one personalized feed item; the date is the item's event time
/// as a local short date, empty when the item has none. TapCommand runs with this model as its
/// parameter.
/// </summary>
public class FeedProductCellModel
{
    public FeedProductCellModel(PersonalizedFeed feed, ICommand tapCommand)
    {
        ImageUrl = feed.ImageUrl;
        Date = feed.EventTime?.ToLocalTime().ToShortDateString() ?? string.Empty;
        Header = feed.Header;
        Message = feed.Message;
        TapCommand = tapCommand;
    }

    public string ImageUrl { get; }

    public string Date { get; }

    public string Header { get; }

    public string Message { get; }

    public ICommand TapCommand { get; }
}
