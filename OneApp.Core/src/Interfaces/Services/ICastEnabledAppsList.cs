using OneApp.Core.Models;

namespace OneApp.Core.Interfaces.Services;

/// <summary>
/// The apps that can cast to a product.
/// </summary>
public interface ICastEnabledAppsList : IEnumerable<ExternalApp>
{
  ExternalApp this[int index] { get; set; }
}
