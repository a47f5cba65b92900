/*
 * Splits source items into five titled groups (speaker inputs, built-in services, screen inputs,
 * TV apps, casting) using id prefixes, id substrings and categories. The items are sorted first,
 * so each group keeps that sorted order. The groups are returned in a fixed order.
 */
using System.Collections.ObjectModel;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Images;
using OneApp.Strings;
using OneApp.ViewModels.Product.InfoDetails;

namespace OneApp.Extensions;

public static class ContentTriggerSourceMapper
{
    public static ObservableCollection<SourceItemObservableCollectionGroup> GroupSourceItems(
        IEnumerable<SourceItemViewModel> sourceItems)
    {
        var speakerInputCollection = new SourceItemObservableCollectionGroup(FeatureResources.ContentTriggerSpeakerInputTheatre, false);
        var musicCollections = new SourceItemObservableCollectionGroup(FeatureResources.GeneralBuiltInServices, false);
        var screenInputsCollection = new SourceItemObservableCollectionGroup(FeatureResources.GeneralScreenInputs, true);
        var appsOnTvCollection = new SourceItemObservableCollectionGroup(FeatureResources.GeneralLGTVApps, true);
        var castingCollection = new SourceItemObservableCollectionGroup(FeatureResources.GeneralCastingFromOtherDevices, false);

        // OrderBy on a bool puts false before true, and the sort is stable. Items with a
        // non-default ImageType come first; within each part, non-bluetooth ids come before
        // bluetooth ids, and then non-line ids before line ids.
        sourceItems = sourceItems
            .OrderBy(x => x.ImageType == default(ImageType))
            .ThenBy(x => x.Id.DoesStartWith("bluetooth"))
            .ThenBy(x => x.Id.DoesStartWith("line"));

        foreach (var item in sourceItems)
        {
            if (item.Id.Contains("mainTv"))
            {
                if (item.Categories?.Contains("Hdmi") ?? false)
                {
                    screenInputsCollection.Add(item);
                }
                else if (item.Id.Equals("tv://mainTv"))
                {
                    speakerInputCollection.Add(item);
                }
                else
                {
                    appsOnTvCollection.Add(item);
                }
            }
            else if (item.Id.StartsWith("tv"))
            {
                // An id that is exactly "tv" is put in no group and is dropped.
                if (!item.Id.Equals("tv"))
                {
                    speakerInputCollection.Add(item);
                }
            }
            else if (item.Categories?.Contains("Music") ?? false)
            {
                if (item.Id.StartsWith("line"))
                {
                    speakerInputCollection.Add(item);
                }
                else if (item.Id.Contains("chromeCast") || item.Id.Contains("bluetooth") || item.Id.Contains("airPlay"))
                {
                    castingCollection.Add(item);
                }
                else
                {
                    musicCollections.Add(item);
                }
            }
            else
            {
                // Anything left over ends up in casting, including items whose Categories is null.
                castingCollection.Add(item);
            }
        }

        // The sort only puts line ids last within each ImageType part, so a line item can still
        // come before a tv item. This moves the first line item to the end of speaker inputs.
        var lineInput = speakerInputCollection.FirstOrDefault(x => x.Id.DoesStartWith("line"));
        if (lineInput != null)
        {
            speakerInputCollection.Remove(lineInput);
            speakerInputCollection.Add(lineInput);
        }

        // Empty groups are returned as well.
        return
        [
            speakerInputCollection,
            musicCollections,
            screenInputsCollection,
            appsOnTvCollection,
            castingCollection
        ];
    }
}
