/*
 * Shows Bluetooth pairing help as an image-content page with a body text above a note, both bound
 * by property name to the page model's text. The constructor only installs an empty grid as the
 * container. The two labels are built and added on the first visible event. The grid rows are
 * rebuilt on every visible event, before the base handler runs.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Misc;
using OneApp.Controls.Views.Text;
using OneApp.Extensions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Support;

namespace OneApp.Pages.ProductSetup.Support;

public class ProductSupportBluetoothPairingImageContentPage : ImageContentArchetype
{
    private ProductSupportBluetoothPairingImagePageModel _pageModel;
    private readonly Grid _rootStack;

    public BodyTextView BodyLabel { get; set; }
    public B21Label NoteLabel { get; set; }
 
    public ProductSupportBluetoothPairingImageContentPage(ProductSupportBluetoothPairingImagePageModel pageModel) : base(pageModel, true)
    {
        // A null model throws at once, because the title and both label bindings later read from
        // it.
        _pageModel = pageModel ?? throw new ArgumentNullException(nameof(pageModel));
        _rootStack = new Grid();
        Container = _rootStack;      
    }

    protected override void OnViewLoadedAndVisible()
    {
        Title = _pageModel.PageTitle;
        // Labels are created on the first visible event only, so the grid holds one of each,
        // and they are built after the view is shown.
        if (BodyLabel == null)
            InitializeBodyLabel();
        if (NoteLabel == null)
            InitializeNoteLabel();
        SetupLayoutConstraints();
        base.OnViewLoadedAndVisible();
    }
    
    private void InitializeBodyLabel()
    {
        BodyLabel = new BodyTextView();
        BodyLabel.SetBinding(BodyTextView.SpanTextProperty, nameof(_pageModel.BodyText));
        _rootStack.Add(BodyLabel);
    }

    private void InitializeNoteLabel()
    {
        NoteLabel = new B21Label
        {
            Margin = OneApp.Controls.Styles.SharedDimens.Spacing8,
            MaxLines = 5
        };
        NoteLabel.SetBinding(Label.TextProperty, nameof(_pageModel.NoteText));
        NoteLabel.LineBreakMode = LineBreakMode.WordWrap;
        _rootStack.Add(NoteLabel);
    }

    private void SetupLayoutConstraints()
    {
        // Clearing first keeps repeated visible events from piling up rows. Two Auto rows size to
        // the body and the note, and the Star row takes whatever height is left.
        _rootStack.RowDefinitions.Clear();
        _rootStack.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        _rootStack.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        _rootStack.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        Grid.SetRow(BodyLabel, 0);
        Grid.SetRow(NoteLabel, 1);
    }
}
