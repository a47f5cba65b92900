/*
 * Groups gesture item view models under a section for display. Title is localized once in the
 * constructor, so changing SectionEnum later does not update it.
 */
using OneApp.Core.Enums;
using OneApp.Extensions;
using OneApp.ViewModels.Product.CustomiseGestures;

namespace OneApp.Views.Gestures;

public class GestureSectionItem
{
    public GestureSectionItem(SectionEnum sectionEnum, List<GestureItemViewModel> items)
    {
        Title = sectionEnum.Localize();
        SectionEnum = sectionEnum;
        Items = items;
    }

    public string Title { get; }

    public List<GestureItemViewModel> Items { get; }

    public SectionEnum SectionEnum { get; set; }
}
