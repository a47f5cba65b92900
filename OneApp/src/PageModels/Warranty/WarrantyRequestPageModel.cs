/*
 * Shows the details of one warranty request as label and value cells. The request is found among
 * the demo warranties by the reference number given as a navigation parameter. Initialization
 * resolves the request, and the load builds the rows from it. An unknown reference number leaves
 * ActionList unset.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Virtualization;
using OneApp.Core.Models.Warranty;
using OneApp.Helpers;
using OneApp.Helpers.Warranty;
using OneApp.Layouts.Archetypes;

namespace OneApp.PageModels.Warranty;

public class WarrantyRequestPageModel : ListArchetypeViewModel
{
  /// <summary>
  /// Navigation key for the reference number; it is read with the dictionary indexer, so a missing
  /// entry throws.
  /// </summary>
  public const string ParameterKey = nameof(ParameterKey);

  private WarrantyRequestStatus? _warrantyRequestStatus;

  protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
  {
    var referenceNumber = parameters[ParameterKey];

    // The first request with an equal reference number is used; with no match the field is null
    // and the load adds no rows.
    _warrantyRequestStatus = WarrantyRequestDemoDataHelper.LoadTestWarranties().FirstOrDefault(x => x.ReferenceNumber == referenceNumber);

    return base.OnViewInitializedAsync(parameters);
  }

  protected override Task OnDerivedLoadAsync()
  {
    if (_warrantyRequestStatus is null)
    {
      // Returns early without calling the base load.
      return Task.CompletedTask;
    }

    // Truncates the description to 50 characters; an 80-character text shows its first 50, while
    // one of 50 or fewer is shown whole.
    var faultDescription = _warrantyRequestStatus.CustomerFaultDescription.Length > 50
      ? _warrantyRequestStatus.CustomerFaultDescription[..50]
      : _warrantyRequestStatus.CustomerFaultDescription;

    // Most labels come from property names through nameof, so renaming a property changes its
    // label. A null Product gives null values for the product and serial rows.
    var itemList = new List<InfoActionCellViewModel>
    {
      new(nameof(WarrantyRequestStatus.ReferenceNumber), null, null, null, _warrantyRequestStatus.ReferenceNumber),
      new(nameof(WarrantyRequestStatus.Created), null, null, null, _warrantyRequestStatus.Created.ToShortDateString()),
      new(nameof(WarrantyRequestStatus.Status), null, null, null, _warrantyRequestStatus.Status.ToString()),
      new(nameof(WarrantyRequestStatus.Type), null, null, null, _warrantyRequestStatus.Type.ToString()),
      new("Product", null, null, null, _warrantyRequestStatus.Product?.MaterialDescription),
      new("SerialNumber", null, null, null, _warrantyRequestStatus.Product?.SerialNumber),
      new("Reported", null, null, null, faultDescription)
    };

    // A null or empty Parcels array adds no parcel rows.
    if (_warrantyRequestStatus.Parcels is { Length: > 0 })
    {
      foreach (var parcel in _warrantyRequestStatus.Parcels)
      {
        // Only ToBang and ToCustomer produce a row; any other type maps to an empty string and is
        // skipped below.
        var desc = parcel.Type switch
        {
          ParcelType.ToBang => "Parcel to Kestrelsound",
          ParcelType.ToCustomer => "Parcel to customer",
          _ => string.Empty,
        };

        if (!string.IsNullOrEmpty(desc))
        {
          itemList.Add(new(desc, null, null, null, parcel.TrackingNumber));
        }
      }
    }

    // The conclusion row appears only when a conclusion is set, and always comes after the parcel
    // rows.
    if (_warrantyRequestStatus.Conclusion is not null)
    {
      itemList.Add(new(nameof(WarrantyRequestStatus.Conclusion), null, null, null, _warrantyRequestStatus.Conclusion.ToString()));
    }

    // ActionList is replaced with a new collection built from the rows on each load.
    ActionList = new(itemList);

    return base.OnDerivedLoadAsync();
  }
}
