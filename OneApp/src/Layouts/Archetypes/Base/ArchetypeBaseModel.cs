/*
 * Keeps one title in two places: OriginalTitle, which the big title label shows, and the base
 * PageTitle, which stays empty while BigTitleVisible is true so the title appears once. For
 * example, setting PageTitle to "Action Cell" leaves the base PageTitle empty until
 * BigTitleVisible becomes false.
 */
using OneApp.Controls.ViewModels.Buttons.Containers;

namespace OneApp.Layouts.Archetypes.Base;

public class ArchetypeBaseModel : SetupBindableViewModelBase
{
    private string _originalTitle = null;
    
    public bool BigTitleVisible
    {
        get => _bigTitleVisible;
        set
        {
            // Set reports whether the value changed, so the base title is rewritten only on a real
            // change.
            if (Set(ref _bigTitleVisible, value))
            {
                base.PageTitle = _bigTitleVisible ? string.Empty : _originalTitle;
            }
        }
    }

    public virtual bool UseBigTitle => false;

    public string OriginalTitle => _originalTitle;

    public override string PageTitle 
    { 
        get => base.PageTitle; 
        protected set
        {
            _originalTitle = value;
            base.PageTitle = _bigTitleVisible ? string.Empty : value;
            RaisePropertyChanged(nameof(OriginalTitle));
        }
    }

    private bool _bigTitleVisible = true;

    public FooterButtonContainerViewModel FooterViewModel { get; } = new FooterButtonContainerViewModel();

}
