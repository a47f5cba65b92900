namespace OneApp.Core.Models.NetRadio;

/// <summary>
/// A favourite station's place in the user's sorted favourites list.
/// </summary>
public class RadioFavouriteOrderModel
{
    public RadioFavouriteOrderModel(string id, int order)
    {
        Id = id;
        Order = order;
    }

    public string Id { get; }
    public int Order { get; }
}
