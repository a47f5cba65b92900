namespace OneApp.Core.Models.ProductGuide;

/// <summary>
/// Product guide entries imported statically by the support pages; none of its members is used.
/// </summary>
public static class GenericInformationGuide
{
}
