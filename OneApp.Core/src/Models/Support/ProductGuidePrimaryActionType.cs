/*
 * Product guide primary actions, None 0 through ChangeDevice 5.
 */
namespace OneApp.Core.Models.Support;

public enum ProductGuidePrimaryActionType
{
    None,
    Done,
    Next,
    AddAnotherProduct,
    OnboardingFlow,
    ChangeDevice
}
