/*
 * Creates server objects from server models, and removes and disposes them again.
 */
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Dlna.Models.Interfaces;

namespace OneApp.Sources.Dlna.Managers.Interfaces
{
    public interface IDlnaServerFactory
    {
        IDlnaServer Create(DlnaServer serverModel);
        void RemoveAndDispose(IDlnaServer dlnaServer);
    }
}
