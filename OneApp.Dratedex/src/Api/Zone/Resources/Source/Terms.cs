/*
 * Body for the per-source terms-and-conditions PUT, fixed at construction.
 */
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public class Terms(SourceTerms terms) : BnrLinklessObject
{
    public SourceTerms TermsAndConditions { get; private set; } = terms;
}
