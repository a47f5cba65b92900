/*
 * Exposes an async initialization step and an immutable list of PowerLink speaker types.
 */
using System.Collections.Immutable;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Powerlink;

namespace OneApp.Core.Interfaces.PowerLink;

public interface IPowerLinkSpeakerTypeCache
{
    Task InitializeAsync();
    ImmutableList<PowerLinkSpeakerType> GetAll();
}
