/*
 * Shows app release notes in a sheet with the version, release date and feature text from
 * HeroPatchNotesSheetModel, plus an OK button that dismisses it. All views are built once in the
 * constructor and are not rebound afterwards.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Utilities.Commands;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Sheets;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Helpers;
using OneApp.ViewModels.Sheet;
using OneApp.Strings;
using Application = Microsoft.Maui.Controls.Application;

namespace OneApp.Views.Sheet;

class HeroPatchNotesSheet : HeroSheetBase
{
    private HeroPatchNotesSheetModel _model;
    
    #region public methods
    public HeroPatchNotesSheet(HeroPatchNotesSheetModel model)
    {
        _model = model;
        PrepareUIElements();
    }

    public override void Opened()
    {
    }

    public override void Closed(bool isCancelled)
    {
        base.Closed(isCancelled);
    }
    #endregion

    #region private methods

    private void PrepareUIElements()
    {
        // Rows are: 0 header labels, 1 a 16-unit gap, 2 feature text, 3 the button. The last row
        // has the default Star height and takes the remaining space.
        Grid mainGrid = new Grid()
        {
            RowDefinitions = new RowDefinitionCollection()
            {
                new RowDefinition()
                {
                    Height = GridLength.Auto,
                },
                new RowDefinition()
                {
                    Height = 16,
                },
                new RowDefinition()
                {
                    Height = GridLength.Auto,
                },
                new RowDefinition() { }
            },

            ColumnDefinitions = new ColumnDefinitionCollection()
            {
                new ColumnDefinition(),
            },
        };

        var appPatchNoteLabel = new H3Label()
        {
            Text = FeatureResources.PatchNotesAppReleaseNotes ?? "",
            HorizontalTextAlignment = TextAlignment.Center,
        };

        var appVersionPatchNoteLabel = new B21Label()
        {
            Text = $"{FeatureResources.PatchNotesVersion} {_model.Version}",
            HorizontalTextAlignment = TextAlignment.Center,
        };

        var appReleaseDatePatchNoteLabel = new B21Label()
        {
            Text = $"{FeatureResources.PatchNotesReleaseDate} {_model.ReleaseDate}",
            HorizontalTextAlignment = TextAlignment.Center,
        };

        var appFeaturesPatchNoteLabel = new B12Label()
        {
            Text = FeatureResources.PatchNotesFeatures ?? "",
            HorizontalTextAlignment = TextAlignment.Start,
            //Padding means in order left, top, right, bottom
            Padding = new Thickness(24, 0, 0, 0)
        };

        var feauturesBodyPatchNoteLabel = new B21Label()
        {
            Text = _model.NewFeatures + Environment.NewLine,
            HorizontalTextAlignment = TextAlignment.Start,
            VerticalOptions = LayoutOptions.StartAndExpand,
            //Padding means in order left, top, right, bottom
            Padding = new Thickness(24, 0, 24, 24),
            LineBreakMode = LineBreakMode.WordWrap,
            MaxLines = 0
        };

        var okButton = new SecondaryButton();
        okButton.Command = new GuardedRelayCommand(DismissSheet);
        okButton.Text = FeatureResources.GeneralOkay;

        var headerFrame = new StackLayout()
        {
            Spacing = 2,
            Children = { appPatchNoteLabel, appVersionPatchNoteLabel, appReleaseDatePatchNoteLabel }
        };

        var feautureFrame = new StackLayout()
        {
            Children = { appFeaturesPatchNoteLabel, feauturesBodyPatchNoteLabel }
        };

        mainGrid.Add(headerFrame, 0, 0);
        mainGrid.Add(feautureFrame, 0, 2);
        mainGrid.Add(okButton, 0, 3);
        Content = mainGrid;
    }

    /// <summary>
    /// The button's command calls this async void method, so it returns to the command before
    /// dismissal finishes.
    /// </summary>
    async void DismissSheet()
    {
        await RequestDismissFromSheetAsync();
    }

    #endregion
}
