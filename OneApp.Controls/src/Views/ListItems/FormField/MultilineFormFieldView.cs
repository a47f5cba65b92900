/*
 * Form field that stacks a bound title above a grey, padded box holding a description. Tapping the
 * box runs Command with CommandParameter. The constructor's order matters: GenerateContentLayout
 * creates the box and label that SetupBindings then binds.
 */
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.FormField;

public class MultilineFormFieldView : StackLayout
{
    public MultilineFormFieldView()
    {
        InitializeLayout();
        GenerateTitle();
        GenerateContentLayout();
        SetupBindings();
    }

    private void InitializeLayout()
    {
        this.Spacing = 8;
    }

    private void GenerateTitle()
    {
        var titleLabel = new InputTitleView
        {
            HorizontalOptions = LayoutOptions.Start
        };
        // OneWay, so the title only follows the view model.
        titleLabel.SetBinding(Label.TextProperty, new Binding("Title", BindingMode.OneWay));
        this.Children.Add(titleLabel);
    }

    /// <summary>
    /// Kept in fields so SetupBindings can reach the box and label created in
    /// GenerateContentLayout.
    /// </summary>
    private StackLayout _contentLayout;
    private B12Label _descriptionLabel;

    private void GenerateContentLayout()
    {
        _contentLayout = new StackLayout
        {
            Spacing = 8,
            Padding = 8,
            BackgroundColor = RalvinexColors.ActionGrey,
            Margin = new Thickness(8, 0, 8, 0)
        };

        _descriptionLabel = new B12Label
        {
            MaxLines = 0
        };
        _contentLayout.Children.Add(_descriptionLabel);

        this.Children.Add(_contentLayout);
    }
        
    private void SetupBindings()
    {
        _descriptionLabel.SetBinding(Label.TextProperty, "Description");
            
        var tapGesture = new TapGestureRecognizer();
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "Command");
        tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, "CommandParameter");
            
        // Only the box takes the tap, so tapping the title does nothing.
        _contentLayout?.GestureRecognizers.Add(tapGesture);
    }
}
