/*
 * Hosts the fixed page that pairs two beam controls, one built for the lead speaker and one for
 * the follower. Both share the same zaldeLio manager and notification manager, and the page
 * forwards its load and unload calls to them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Layouts.Archetypes;
using OneApp.Controls.Common;
using OneApp.Core.Interfaces.Managers;
using OneApp.Strings;

namespace OneApp.PageModels.ZaldeLio;

[ExcludeFromCodeCoverage]
public class BeamGroupControlViewModel : FixedArchetypeModel
{
    /// <summary>
    /// The two entries are added in order, primary first, so that any view bound to this collection
    /// lists the lead speaker before the follower.
    /// </summary>
    public DispatchedObservableCollection<BeamControlViewModel> BeamControls { get; } =
        new();
    
    private readonly BeamControlViewModel _primary;
    private readonly BeamControlViewModel _secondary;

    public BeamGroupControlViewModel(
        IZaldeLioManager zaldeLioManager,
        INotificationManager notificationManager)
    {
        PageTitle = FeatureResources.GeneralBeamControl;
        _primary = new BeamControlViewModel(zaldeLioManager, notificationManager, isLeadSpeaker: true);
        _secondary = new BeamControlViewModel(zaldeLioManager, notificationManager,isLeadSpeaker: false);
        BeamControls.Add(_primary);
        BeamControls.Add(_secondary);
    }

    protected override Task OnDerivedLoadAsync()
    {
        // OnLoadAsync does its work synchronously, so if the primary throws for missing manager
        // state, the secondary is never loaded. The returned tasks are not awaited.
        _primary.OnLoadAsync();
        _secondary.OnLoadAsync();
        return base.OnDerivedLoadAsync();
    }
    
    protected override Task OnDerivedUnloadAsync()
    {
        // Both controls are unsubscribed from the manager events that their OnLoadAsync attached.
        _primary.OnUnload();
        _secondary.OnUnload();
        return base.OnDerivedUnloadAsync();
    }
}
