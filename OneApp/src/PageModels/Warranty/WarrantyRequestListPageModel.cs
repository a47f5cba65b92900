/*
 * Shows one grouped list of warranty requests taken from the demo data helper, with one cell per
 * request labelled by its reference number. Tapping a cell navigates to that request's page and
 * passes only its reference number along.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using OneApp.Cloud;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Virtualization;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Faq;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Warranty;
using OneApp.Helpers;
using OneApp.Helpers.Warranty;
using OneApp.Layouts.Archetypes;
using static OneApp.Helpers.Warranty.WarrantyRequestDemoDataHelper;

namespace OneApp.PageModels.Warranty;

public class WarrantyRequestListPageModel : ListArchetypeViewModel
{
  private readonly Lazy<IRepository> _lazyRepository;
  /// <summary>
  /// Lazy, so the navigation service is first resolved when a cell is tapped, through the
  /// NavigationService property.
  /// </summary>
  private readonly Lazy<INavigationService> _lazyNavigationService;

  public WarrantyRequestListPageModel(Lazy<IRepository> lazyRepository, Lazy<INavigationService> lazyNavigationService)
  {
    _lazyRepository = lazyRepository;
    _lazyNavigationService = lazyNavigationService;

    PageTitle = "Warranty Requests";

    ListArchetypeType = ListArchetypeTypesEnum.ScrollView;

    // The list is built once in the constructor, so it reflects the demo data at construction and
    // is not rebuilt on later loads.
    GroupedList = CreateList();
  }

  private IRepository Repository => _lazyRepository.Value;

  private INavigationService NavigationService => _lazyNavigationService.Value;

  private GroupListObservableCollection CreateList()
  {
    var testWarranties = LoadTestWarranties();

    ListArchetypeType = ListArchetypeTypesEnum.ScrollView;

    // Each cell carries its whole WarrantyRequestStatus as the command parameter, which the
    // command receives on tap.
    var warrantyRequestItems = testWarranties.Select(item => new CommandActionCellViewModel<WarrantyRequestStatus>(
      item.ReferenceNumber,
      new RelayCommand<WarrantyRequestStatus>(NavigateToWarrantyRequest),
      ImageType.ForwardArrow,
      commandParameter: item));

    var list = new GroupListObservableCollection
    {
      new GroupedActionCellsViewModel("Active warranty requests", warrantyRequestItems)
    };

    return list;
  }

  /// <summary>
  /// Only the reference number is passed on, so the detail page must look the request up again, and
  /// duplicate reference numbers lead to the first match.
  /// </summary>
  private void NavigateToWarrantyRequest(WarrantyRequestStatus item)
  {
    NavigationService.NavigateToWarrantyRequest(item.ReferenceNumber);
  }
}
