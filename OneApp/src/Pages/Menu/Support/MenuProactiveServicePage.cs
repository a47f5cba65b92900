/*
 * Builds the proactive service page in its constructor: a switch cell for allowing the service,
 * its description, a section header and a body text, stacked in that order with no spacing. Each
 * view takes one page model value at construction, and none of these values is bound.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Support;

namespace OneApp.Pages.Menu.Support;

public class MenuProactiveServicePage : ContentArchetype
{
    public MenuProactiveServicePage(MenuProactiveServicePageModel pageModel) : base(pageModel)
    {
        var designStack = new VerticalStackLayout()
            {
                Spacing = 0
            };
        
        // The switch's model is passed in through the constructor.
        var switchCell = new SwitchActionCell(pageModel.AllowProactiveServiceSwitch);
        designStack.Add(switchCell);
        
        var descriptionView = new DescriptionView()
            {
                SpanText = pageModel.AllowProactiveServiceDescription
            };
        designStack.Add(descriptionView);
        
        var sectionHeader = new SectionHeaderView()
            {
                SubTitle = pageModel.DescriptionTitle
            };
        designStack.Add(sectionHeader);
        
        var bodyTextView = new BodyTextView()    
            {
                Text = pageModel.Description
            };
        designStack.Add(bodyTextView);
        
        Container = designStack;
    }
}
