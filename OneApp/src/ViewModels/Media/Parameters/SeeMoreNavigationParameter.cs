/*
 * Carries a see-more page's title, data type and content id or path; the strings default to empty,
 * not null.
 */
using OneApp.Sources.Shared.Models;

namespace OneApp.ViewModels.Media.Parameters;

public class SeeMoreNavigationParameter
{
    #region Properties

    public string Title { get; set; } = string.Empty;

    public MediaDataTypesEnum MediaDataType { get; set; }

    public string ContentIdOrPath { get; set; } = string.Empty;

    #endregion
}
