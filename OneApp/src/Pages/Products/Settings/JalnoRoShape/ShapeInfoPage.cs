/*
 * List page for shape information, whose content and behaviour come entirely from ListArchetype
 * and the page model passed to it.
 */
using Microsoft.Maui.Controls;
using OneApp.Layouts.Archetypes;
using OneApp.Models.Section;
using OneApp.PageModels.Interfaces;
using OneApp.PageModels.Products.Settings.JalnoRoShape;
using OneApp.Utilities.Collections;

namespace OneApp.Pages.Products.Settings.JalnoRoShape;

public class ShapeInfoPage : ListArchetype
{
    public ShapeInfoPage(ShapeInfoPageModel pageModel) : base(pageModel)
    {
    }
}
