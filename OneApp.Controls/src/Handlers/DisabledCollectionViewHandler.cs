using Microsoft.Maui.Controls.Handlers.Items;

namespace OneApp.Controls.Handlers;

/// <summary>
/// Handler of <see cref="OneApp.Controls.Views.Custom.DisabledCollectionView"/>.
/// </summary>
public class DisabledCollectionViewHandler : CollectionViewHandler
{
}
