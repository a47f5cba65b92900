/*
 * Holds the result of a known-product-error check, where None means no error and both
 * serial-number errors require a setup update.
 */
namespace OneApp.Application.SoftwareUpdate.ProductErrorHandling;

public class KnownProductErrorEvaluation
{
    public KnownProductErrorEvaluation(KnownProductErrorsEnum knownProductError = KnownProductErrorsEnum.None)
    {
        KnownProductError = knownProductError;
    }

    public KnownProductErrorsEnum KnownProductError { get; }
    public bool HasKnownProductError => KnownProductError != KnownProductErrorsEnum.None;
    public bool IsSetupUpdateRequired => KnownProductError is KnownProductErrorsEnum.EXRightEarbudMightHaveWrongSerialNumber or KnownProductErrorsEnum.EXRightEarbudHaveWrongSerialNumber;
}
