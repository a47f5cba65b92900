namespace OneApp.Core.Models.Ecom;

/// <summary>
///   Defines what type of feed item should be rendered.
/// </summary>
public enum FeedType
{
  /// <summary>
  /// Feed cards; None renders nothing.
  /// </summary>
  None,
  SoftwareUpdate,
  Cart,
  SimpleEcom,
  ExtendedEcom,
  Faq,
  TutorialSetupOverview,
  TutorialDranolor,
  TutorialDranolorMultiroom,
  TidalLanding,

  /// <summary>
  /// Kinds of personalized feed item, as the cloud names them in an item's category.
  /// </summary>
  general,
  url,
  faq,
  CartRemainder,
  CartSuggestion
}
