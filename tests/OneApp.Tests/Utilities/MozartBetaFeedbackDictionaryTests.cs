using OneApp.Core.Models.Enums;
using OneApp.Strings;
using OneApp.Utilities.Helpers;
using Xunit;

namespace OneApp.Tests.Utilities;

public class MozartBetaFeedbackDictionaryTests
{
    [Fact]
    public void TheFormsCategoriesFindTheHelpersChoicesByCode()
    {
        var helper = new MozartBetaFeedbackDictionaryHelper();

        // The feedback page asks under Category, OccurrenceRate, WorkAround and Products.
        Assert.Equal(50, helper.GetKeyValuePairsForType(MozartBetaFeedbackDictionaryEnum.Category).Count);
        Assert.Equal(7, helper.GetKeyValuePairsForType(MozartBetaFeedbackDictionaryEnum.OccurrenceRate).Count);
        Assert.Equal("Zaldelio 8", helper.GetValueForKeyAndType(MozartBetaFeedbackDictionaryEnum.Products, "42674"));
        Assert.Equal(FeatureResources.GeneralNo, helper.GetValueForKeyAndType(MozartBetaFeedbackDictionaryEnum.WorkAround, "30290"));

        // The same display text stands under another code in each category.
        Assert.Equal("Bluetooth", helper.GetValueForKeyAndType(MozartBetaFeedbackDictionaryEnum.Sources, "20918"));
        Assert.Empty(helper.GetKeyValuePairsForType(MozartBetaFeedbackDictionaryEnum.Feature));
    }
}
