/*
 * Holds fixed, ordered step lists for the PHC, Dranolor and Dranolor multiroom tutorials. Each
 * step pairs a localized title and help text with a video address built from the build-type CDN
 * endpoint. The lists are static and are built once, when the type is first used. Every step in
 * them uses the same title resource.
 */
using OneApp.Core.Managers;
using OneApp.Strings;

namespace OneApp.PageModels.Features.ProductSetup.Tutorial.Ecom;

/// <summary>
/// Once built, a step never changes: its four values are set only through the constructor, and none
/// of them is checked for null.
/// </summary>
public class EcomTutorialStep
{
	public EcomTutorialStep(string title, string helpText, string additionalHelpText, string videoUrl)
	{
		Title = title;
		HelpText = helpText;
		AdditionalHelpText = additionalHelpText;
		VideoUrl = videoUrl;
	}

	public string Title { get; }
	public string HelpText { get; }
	public string AdditionalHelpText { get; }
	public string VideoUrl { get; }

	/// <summary>
	/// Static initializers run in declaration order, so this field must stay above the lists. If it
	/// were moved below them, the interpolations would read null and produce addresses that begin
	/// with the path alone.
	/// </summary>
	private static readonly string _cdnEndpointToUse = StaticBuildTypeManager.CdnEndpoint();

	/// <summary>
	/// Each list is one shared, mutable instance returned on every get, so a caller that adds or
	/// removes entries changes it for every later reader. The steps in this list have no additional
	/// help text.
	/// </summary>
	public static List<EcomTutorialStep> PHC { get; } =
	[
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.PHCTutorialStepOneText, string.Empty, $"{_cdnEndpointToUse}/files/oneapp/videos/PHC_Animation_2B_ONBOARD_Screen01_SQUARE.mp4"),
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.PHCTutorialStepTwoText, string.Empty, $"{_cdnEndpointToUse}/files/oneapp/videos/PHC_Animation_2B_ONBOARD_Screen02_SQUARE.mp4"),
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.PHCTutorialStepThreeText, string.Empty,  $"{_cdnEndpointToUse}/files/oneapp/videos/PHC_Animation_2B_ONBOARD_Screen03_SQUARE.mp4"),
	];

	public static List<EcomTutorialStep> Dranolor { get; } =
	[
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.DranolorTutorialStepOneText, string.Empty, $"{_cdnEndpointToUse}/productimages/oneapp/videos/ed9ad98d44994453b9f29b6d4584bf9b/dranolormultiroomksp1.mp4"),
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.DranolorTutorialStepTwoText, string.Empty, $"{_cdnEndpointToUse}/productimages/oneapp/videos/e18a71d198ab4c3089d48cdde2d4238e/dranolormultiroomksp2.mp4"),
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.DranolorTutorialStepThreeText, string.Empty, $"{_cdnEndpointToUse}/productimages/oneapp/videos/c926856cd50640849de4f7684fcefd7a/dranolormultiroomksp3.mp4"),
	];

	/// <summary>
	/// There are seven steps. Only the sixth carries additional help text, and the seventh reuses
	/// the first step's video address.
	/// </summary>
	public static List<EcomTutorialStep> DranolorMultiroom { get; } =
	[
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.DranolorMultiroomTutorialStepOneText, string.Empty, $"{_cdnEndpointToUse}/productimages/oneapp/videos/c9f01b9830ae4d6b9d64444f39d35c20/dranolorintro"),
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.DranolorMultiroomTutorialStepTwoText, string.Empty,  $"{_cdnEndpointToUse}/productimages/oneapp/videos/a432e76c181a48e6834ce7723aa911f5/dranoloronetouch"),
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.DranolorMultiroomTutorialStepThreeText, string.Empty, $"{_cdnEndpointToUse}/productimages/oneapp/videos/3accb152f2d84db9a892aafb39ec8d87/dranolorlongpress"),
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.DranolorMultiroomTutorialStepFourText, string.Empty,  $"{_cdnEndpointToUse}/productimages/oneapp/videos/e254f3578af640dcb26a79201c3ddbae/dranolorunifiedbehaviour"),
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.DranolorMultiroomTutorialStepFiveText, string.Empty,  $"{_cdnEndpointToUse}/productimages/oneapp/videos/5c88f61cd707474db8115f8730370d5e/dranolorradio"),
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.DranolorMultiroomTutorialStepSixText, FeatureResources.DranolorMultiroomTutorialStepSixHelpText,  $"{_cdnEndpointToUse}/productimages/oneapp/videos/1a101016cc20475fb02fb2a3fcb12174/dranolorsoundeverywhere2"),
		new(FeatureResources.SoftwareWhatIsNew, FeatureResources.DranolorMultiroomTutorialStepSevenText, string.Empty, $"{_cdnEndpointToUse}/productimages/oneapp/videos/c9f01b9830ae4d6b9d64444f39d35c20/dranolorintro")
	];
}
