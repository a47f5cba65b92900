/*
 * Shows a swipe sheet where the user picks a speaker's role in a group, either by tapping a
 * speaker icon laid out on a grid around a soundbar picture or by choosing, from a dropdown, one
 * of the roles that have no icon. The optional roles list filters which icons and dropdown entries
 * appear, and null means every role is offered. Taps and dropdown changes both go through
 * SetActiveRole, which swaps icon images, sets the header title and keeps the dropdown in step;
 * the caller then stores the new role in _currentRole. On close, TaskCompletionSource completes
 * with the role held at that moment.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Generic.UXComponents;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Sheets;
using OneApp.Controls.Views.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Interfaces;
using OneApp.Strings;
using OneApp.Controls.Models.ESP.UserInterfaces;

namespace OneApp.Views.Sheet;

internal class SpeakerRoleSheet : SwipeSheetBase
{
    private StackLayout _container = new StackLayout();
    private HeaderView _headerView  = new HeaderView();
    private readonly ISheetManager _sheetManager;
    private readonly SpeakerItem _speaker;
    private SpeakerGroupMemberRole? _currentRole;
    /// <summary>
    /// Icons in the grid, each paired with its role. Roles that are filtered out or have no icon
    /// (None, downmix, split subwoofer) have no entry here, so a lookup for them yields a default
    /// tuple whose image is null.
    /// </summary>
    private List<(SpeakerGroupMemberRole, CustomImage)> _roleViews = [];
    private SelectInputViewModel? _dropdownVM;
    /// <summary>
    /// Roles allowed for this speaker; null means every role is shown, both as icons and in the
    /// dropdown.
    /// </summary>
    private List<SpeakerGroupMemberRole>? _roles;
    
    /// <summary>
    /// Awaited by whoever opens the sheet; Closed completes it with the selected role.
    /// </summary>
    public TaskCompletionSource<SpeakerGroupMemberRole?> TaskCompletionSource { get; } = new TaskCompletionSource<SpeakerGroupMemberRole?>();

    public SpeakerRoleSheet(SpeakerItem speaker, SpeakerGroupMemberRole role, ISheetManager sheetManager, List<SpeakerGroupMemberRole>? roles = null)
    {
        _speaker = speaker;
        // A null speaker or type formats as an empty string in the sub-header rather than
        // throwing.
        _headerView.SubHeaderText = string.Format(FeatureResources.RoleForType, speaker?.Type);
        _sheetManager = sheetManager;
        _roles = roles;
        _container.Margin = new Thickness(0, 0, 0, 32);
        
        Content = _container;
        SetupSwipeBar(true);
        SetupHeader();
        // The grid and dropdown must exist before SetActiveRole runs, so it can find the initial
        // role's icon and set the dropdown text.
        SetupRoleGrid();
        SetupOtherRoles();
        // _currentRole is still null here, so SetActiveRole neither returns early nor resets a
        // previous icon; the field is assigned only afterwards, as with every other call.
        SetActiveRole(role);
        _currentRole = role;
    }

    public override bool AllowFullPage => true;

    public override void Opened()
    {

    }
    
    public override void Closed(bool isCancelled)
    {
        // Completes with the selection held at close even when isCancelled is true, so cancelling
        // keeps any change made rather than restoring the initial role.
        TaskCompletionSource.SetResult(_currentRole);
        base.Closed(isCancelled);
    }

    private void SetupHeader()
    {
        _container.Children.Add(_headerView);
    }

    private void SetupRoleGrid()
    {
        // Six equal columns let each icon span two of them: the front row starts at columns 0, 2
        // and 4, while the height rows start at 1 and 3 so they sit between. The nine rows
        // alternate fixed-height icon rows (0, 2, 4, 6, 8) with star rows that share the leftover
        // height as spacing.
        var grid = new Grid
        {
            ColumnDefinitions =
            [
                new ColumnDefinition{Width = GridLength.Star},
                new ColumnDefinition{Width = GridLength.Star},
                new ColumnDefinition{Width = GridLength.Star},
                new ColumnDefinition{Width = GridLength.Star},
                new ColumnDefinition{Width = GridLength.Star},
                new ColumnDefinition{Width = GridLength.Star}
            ],
            RowDefinitions =
            [
                new RowDefinition{Height = 75},
                new RowDefinition{Height = GridLength.Star},
                new RowDefinition{Height = 80},
                new RowDefinition{Height = GridLength.Star},
                new RowDefinition{Height = 64},
                new RowDefinition{Height = GridLength.Star},
                new RowDefinition{Height = 80},
                new RowDefinition{Height = GridLength.Star},
                new RowDefinition{Height = 100}
            ],
            Padding = new Thickness(0, 0, 0, 12)
        };

        // Arguments follow the same row, column, rowSpan, columnSpan order as in
        // CreateAndAddImage: row 4, column 2, one row by two columns, placing the soundbar picture
        // in the middle of the surround row, between the two surround icons.
        grid.AddWithSpan(new CustomImage{LocalImage = ImageType.SoundbarPositionRear, HeightRequest = 40, WidthRequest = 40, VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(0,12,0,0)}, 4, 2, 1, 2);

        // Images and labels share cells: images align to the top and labels to the bottom, so each
        // label appears under its icon within the same row.
        SetupRoleImages(grid);
        SetupRoleTexts(grid);
        
        _container.Children.Add(grid);
    }

    private void SetupOtherRoles()
    {
        // Roles offered only in the dropdown, in display order; each is kept only if _roles is
        // null or contains it.
        var rolesToInclude = new List<SpeakerGroupMemberRole>
        {
            SpeakerGroupMemberRole.None,
            SpeakerGroupMemberRole.LDownmix,
            SpeakerGroupMemberRole.RDownmix,
            SpeakerGroupMemberRole.LSubwoofer,
            SpeakerGroupMemberRole.RSubwoofer
        };

        var displayRoles = new List<string>();
        foreach (var role in rolesToInclude)
        {
            if (_roles == null || _roles.Contains(role))
            {
                displayRoles.Add(role.ToRoleString());
            }
        }

        // For a speaker whose type is "Other", both line-level roles are inserted at index 3, the
        // second pushing the first along. With no filter the list becomes None, L Downmix, R
        // Downmix, R line level, L line level, L Subwoofer, R Subwoofer.
        if (_speaker?.Type?.Equals("Other", StringComparison.OrdinalIgnoreCase) == true)
        {
            if (_roles == null || _roles.Contains(SpeakerGroupMemberRole.LDownmixLineLevel))
                displayRoles.Insert(3, SpeakerGroupMemberRole.LDownmixLineLevel.ToRoleString());
            
            if (_roles == null || _roles.Contains(SpeakerGroupMemberRole.RDownmixLineLevel))
                displayRoles.Insert(3, SpeakerGroupMemberRole.RDownmixLineLevel.ToRoleString());
        }

        // With nothing to offer no dropdown is built, _dropdownVM stays null, and every later
        // dropdown update is skipped.
        if (!displayRoles.Any())
            return;

        _dropdownVM = new(FeatureResources.OtherRoles, displayRoles, _sheetManager, false);

        var dropdown = new SelectInput();
        // The placeholder text doubles as the "no dropdown choice" value that OnDropdownChanged
        // ignores and SetActiveRole writes back when an icon role is active.
        _dropdownVM.Value = FeatureResources.OtherRoles;
        dropdown.BindingContext = _dropdownVM;
        _dropdownVM.ValueChangedCommand = new RelayCommand(OnDropdownChanged);
        _container.Children.Add(dropdown);
    }

    private void CreateAndAddImage(SpeakerGroupMemberRole role, Grid grid, int marginTop = 0, int marginLeft = 0,
        int marginRight = 0, int row = 0, int column = 0, int rowSpan = 0, int columnSpan = 0)
    {
        // If _roles is null or contains the role, we can create the view.
        if (_roles != null && !_roles.Contains(role))
            return;

        var image = new CustomImage
        {
            LocalImage = GetImage(role),
            Margin = new Thickness(marginLeft, marginTop, marginRight, 0),
            HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Start
        };
        // Registered so SetActiveRole can find this icon later and swap its image between the
        // small and selected versions.
        _roleViews.Add((role, image));
        // The role travels as the command parameter, so one OnTap handler serves every icon.
        var imageTap = new TapGestureRecognizer
        {
            CommandParameter = role,
            Command = new RelayCommand<SpeakerGroupMemberRole>(OnTap)
        };
        image.GestureRecognizers.Add(imageTap);
        grid.AddWithSpan(image, row, column, rowSpan, columnSpan);
    }
    
    private void CreateAndAddText(SpeakerGroupMemberRole role, Grid grid, int marginBottom = 0, int marginLeft = 0,
        int marginRight = 0, int row = 0, int column = 0, int rowSpan = 0, int columnSpan = 0)
    {
        // If _roles is set and does not contain the role, we cannot create a view.
        if (_roles != null && !_roles.Contains(role))
            return;

        // Labels are neither stored in _roleViews nor tappable; only the icon above them selects
        // the role.
        var label = new B21Label
        {
            Text = GetText(role),
            Margin = new Thickness(marginLeft, 0, marginRight, marginBottom),
            HorizontalTextAlignment = TextAlignment.Center,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.End
        };
        grid.AddWithSpan(label, row, column, rowSpan, columnSpan);
    }

    private void SetupRoleImages(Grid grid)
    {
        CreateAndAddImage(SpeakerGroupMemberRole.LFront, grid, marginTop: 10, row: 0, column: 0, rowSpan: 1, columnSpan: 2);
        CreateAndAddImage(SpeakerGroupMemberRole.Center, grid, row: 0, column: 2, rowSpan: 1, columnSpan: 2);
        CreateAndAddImage(SpeakerGroupMemberRole.RFront, grid, marginTop: 10, row: 0, column: 4, rowSpan: 1, columnSpan: 2);
        
        CreateAndAddImage(SpeakerGroupMemberRole.LHeightFront, grid, marginTop: 10, row: 2, column: 1, rowSpan: 1, columnSpan: 2);
        CreateAndAddImage(SpeakerGroupMemberRole.RHeightFront, grid,  marginTop: 10, row: 2, column: 3, rowSpan: 1, columnSpan: 2);
        
        CreateAndAddImage(SpeakerGroupMemberRole.LSurround, grid, marginRight: 14, row: 4, column: 0, rowSpan: 1, columnSpan: 2);
        CreateAndAddImage(SpeakerGroupMemberRole.RSurround, grid, marginLeft: 14, row: 4, column: 4, rowSpan: 1, columnSpan: 2);
        
        CreateAndAddImage(SpeakerGroupMemberRole.LHeightSurround, grid, marginTop: 10, row: 6, column: 1, rowSpan: 1, columnSpan: 2);
        CreateAndAddImage(SpeakerGroupMemberRole.RHeightSurround, grid, marginTop: 10, row: 6, column: 3, rowSpan: 1, columnSpan: 2);
        
        CreateAndAddImage(SpeakerGroupMemberRole.LRear, grid, row: 8, column: 0, rowSpan: 1, columnSpan: 2);
        CreateAndAddImage(SpeakerGroupMemberRole.RRear, grid, row: 8, column: 4, rowSpan: 1, columnSpan: 2);
        CreateAndAddImage(SpeakerGroupMemberRole.Subwoofer, grid, marginTop: 20, row: 8, column: 2, rowSpan: 1, columnSpan: 2);
    }
    
    private void SetupRoleTexts(Grid grid)
    {
        CreateAndAddText(SpeakerGroupMemberRole.LFront, grid, row: 0, column: 0, rowSpan: 1, columnSpan: 2);
        CreateAndAddText(SpeakerGroupMemberRole.Center, grid, marginBottom: 10, row: 0, column: 2, rowSpan: 1, columnSpan: 2);
        CreateAndAddText(SpeakerGroupMemberRole.RFront, grid, row: 0, column: 4, rowSpan: 1, columnSpan: 2);
        
        CreateAndAddText(SpeakerGroupMemberRole.LHeightFront, grid, marginBottom: 10, row: 2, column: 1, rowSpan: 1, columnSpan: 2);
        CreateAndAddText(SpeakerGroupMemberRole.RHeightFront, grid, marginBottom: 10, row: 2, column: 3, rowSpan: 1, columnSpan: 2);
        
        CreateAndAddText(SpeakerGroupMemberRole.LSurround, grid, marginRight: 14, row: 4, column: 0, rowSpan: 1, columnSpan: 2);
        CreateAndAddText(SpeakerGroupMemberRole.RSurround, grid, marginLeft: 14, row: 4, column: 4, rowSpan: 1, columnSpan: 2);
        
        CreateAndAddText(SpeakerGroupMemberRole.LHeightSurround, grid, marginBottom: 10, row: 6, column: 1, rowSpan: 1, columnSpan: 2);
        CreateAndAddText(SpeakerGroupMemberRole.RHeightSurround, grid, marginBottom: 10, row: 6, column: 3, rowSpan: 1, columnSpan: 2);
        
        CreateAndAddText(SpeakerGroupMemberRole.LRear, grid, marginBottom: 36, row: 8, column: 0, rowSpan: 1, columnSpan: 2);
        CreateAndAddText(SpeakerGroupMemberRole.RRear, grid, marginBottom: 36, row: 8, column: 4, rowSpan: 1, columnSpan: 2);
        CreateAndAddText(SpeakerGroupMemberRole.Subwoofer, grid, row: 8, column: 2, rowSpan: 1, columnSpan: 2);
    }

    /// <summary>
    /// Applies the same filter rule as the guards in CreateAndAddImage and CreateAndAddText: a null
    /// list allows every role.
    /// </summary>
    private bool CheckRole(SpeakerGroupMemberRole role)
    {
        if( _roles == null)
            return true;
        
        return _roles.Contains(role);
    }

    /// <summary>
    /// Tapping the already selected icon clears the choice to None. SetActiveRole is called before
    /// _currentRole changes because it reads the old value to reset the old icon.
    /// </summary>
    private void OnTap(SpeakerGroupMemberRole role)
    {
        if (role == _currentRole)
        {
            SetActiveRole(SpeakerGroupMemberRole.None);
            _currentRole = SpeakerGroupMemberRole.None;
        }
        else
        {
            SetActiveRole(role);
            _currentRole = role;
        }
    }

    private void OnDropdownChanged()
    {
        if (_dropdownVM != null)
        {
            // The placeholder is not a role name, so selecting it leaves the current role
            // unchanged.
            if (_dropdownVM.Value == FeatureResources.OtherRoles)
            {
                return;
            }

            var name = _dropdownVM.Value;
            // Names are matched by GetRoleFromName; any text it does not recognise becomes None.
            var role = GetRoleFromName(name);
            SetActiveRole(role);
            _currentRole = role;
        }
    }

    /// <summary>
    /// Reads _currentRole as the previous selection, so callers must update that field only after
    /// this call; passing the role already held does nothing.
    /// </summary>
    private void SetActiveRole(SpeakerGroupMemberRole? role)
    {
        if (_currentRole == role)
            return;

        if (_currentRole != null)
        {
            var currentView = _roleViews.FirstOrDefault(x => x.Item1 == _currentRole);
            // A null image means the previous role had no icon, so there is nothing to restore.
            if (currentView.Item2 != null)
            {
                currentView.Item2.LocalImage = GetImage(_currentRole.Value);
            }
        }
        
        if (role != null)
        {
            var newView = _roleViews.FirstOrDefault(x => x.Item1 == role);
            // The header always shows the role's name, whether it has an icon or not.
            _headerView.HeaderText = role.ToRoleString();
            if (newView.Item2 != null)
            {
                // Show the defined role
                newView.Item2.LocalImage = GetImage(newView.Item1, true);
                if (_dropdownVM != null)
                {
                    // An icon role is now active, so the dropdown goes back to its placeholder
                    // instead of showing a stale choice.
                    _dropdownVM.Value = FeatureResources.OtherRoles;
                }
            }
            else
            {
                if (_dropdownVM != null)
                {
                    // A role without an icon is shown by name in the dropdown, except None, which
                    // shows the placeholder. For example, tapping the active Center icon clears to
                    // None: Center's icon returns to its small image, the header reads None and
                    // the dropdown shows the placeholder.
                    _dropdownVM.Value = role != null && role == SpeakerGroupMemberRole.None
                        ? FeatureResources.OtherRoles
                        : role.ToRoleString();
                }
            }
        }
        else
        {
            if (_dropdownVM != null)
            {
                _dropdownVM.Value = FeatureResources.OtherRoles;
            }
            _headerView.HeaderText = SpeakerGroupMemberRole.None.ToRoleString();
        }
    }

    /// <summary>
    /// Picks the icon image by role group and selection state. For example, LHeightFront selected
    /// gives the large height image, and Center deselected gives the small position image. Roles
    /// outside the listed groups fall back to the small image.
    /// </summary>
    private ImageType GetImage(SpeakerGroupMemberRole role, bool isSelected = false)
    {
        switch (role)
        {
            case SpeakerGroupMemberRole.LFront:
            case SpeakerGroupMemberRole.RFront:
            case SpeakerGroupMemberRole.Center:
            case SpeakerGroupMemberRole.LSurround:
            case SpeakerGroupMemberRole.RSurround:
            case SpeakerGroupMemberRole.LRear:
            case SpeakerGroupMemberRole.RRear:
                return isSelected ? ImageType.SoundbarPositionLarge : ImageType.SoundbarPositionSmall;
            case SpeakerGroupMemberRole.LHeightFront:
            case SpeakerGroupMemberRole.RHeightFront:
            case SpeakerGroupMemberRole.LHeightSurround:
            case SpeakerGroupMemberRole.RHeightSurround:
                return isSelected ? ImageType.SoundbarPositionHeightLarge : ImageType.SoundbarPositionHeightSmall;
            case SpeakerGroupMemberRole.Subwoofer:
                return isSelected ? ImageType.SoundbarPositionSubSelected : ImageType.SoundbarPositionSubNormal;
            default:
                return ImageType.SoundbarPositionSmall;
        }
    }

    /// <summary>
    /// Left and right roles share a label, since the grid position tells them apart; roles without
    /// an icon get an empty string.
    /// </summary>
    private string GetText(SpeakerGroupMemberRole role) => role switch
    {
        SpeakerGroupMemberRole.LFront => FeatureResources.GenericFront,
        SpeakerGroupMemberRole.RFront => FeatureResources.GenericFront,
        SpeakerGroupMemberRole.Center => FeatureResources.GenericCenter,
        SpeakerGroupMemberRole.LSurround => FeatureResources.GenericSurround,
        SpeakerGroupMemberRole.RSurround => FeatureResources.GenericSurround,
        SpeakerGroupMemberRole.LRear => FeatureResources.GeneralRear,
        SpeakerGroupMemberRole.RRear => FeatureResources.GeneralRear,
        SpeakerGroupMemberRole.LHeightFront => FeatureResources.HeightFront,
        SpeakerGroupMemberRole.RHeightFront => FeatureResources.HeightFront,
        SpeakerGroupMemberRole.LHeightSurround => FeatureResources.HeightSurround,
        SpeakerGroupMemberRole.RHeightSurround => FeatureResources.HeightSurround,
        SpeakerGroupMemberRole.Subwoofer => FeatureResources.GeneralSubwoofer,
        _ => string.Empty
    };

    /// <summary>
    /// Matches the dropdown text against these exact literal names; any other text, including a
    /// differently worded or translated name, maps to None.
    /// </summary>
    private SpeakerGroupMemberRole GetRoleFromName(string name) => name switch
    {
        "None" => SpeakerGroupMemberRole.None,
        "L Downmix" => SpeakerGroupMemberRole.LDownmix,
        "R Downmix" => SpeakerGroupMemberRole.RDownmix,
        "L Subwoofer" => SpeakerGroupMemberRole.LSubwoofer,
        "R Subwoofer" => SpeakerGroupMemberRole.RSubwoofer,
        "L Downmix Line Level" => SpeakerGroupMemberRole.LDownmixLineLevel,
        "R Downmix Line Level" => SpeakerGroupMemberRole.RDownmixLineLevel,
        _ => SpeakerGroupMemberRole.None,
    };
}
