/*
 * Groups sound features under a name and shows or hides the descriptions of the whole group at
 * once with one shared toggle.
 */
namespace OneApp.Application.Models.Products.ListeningModes;

public class GroupedSoundFeatures
{
    private bool _descriptionVisible;
    public List<ISoundFeature> SoundFeatures { get; private set; } = [];
    
    public GroupedSoundFeatures(string key)
    {
        GroupName = key;
    }
    
    public string GroupName { get; }

    public bool ToggleDescription()
    {
        // The flag starts false, so the first call shows the descriptions and returns true.
        _descriptionVisible = !_descriptionVisible;
        
        foreach (var soundFeature in SoundFeatures)
        {
            soundFeature.DescriptionVisible = _descriptionVisible;
        }
        
        return _descriptionVisible;
    }

    /// <summary>
    /// A feature added later keeps its own DescriptionVisible until the next toggle, because adding
    /// does not apply the group's current state.
    /// </summary>
    public void AddFeature(ISoundFeature feature)
    {
        SoundFeatures.Add(feature);
    }
}
