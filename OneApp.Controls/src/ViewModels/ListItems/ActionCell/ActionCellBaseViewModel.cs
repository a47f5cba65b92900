/*
 * Base for list action cell view models: holds a title and a text type that raise change
 * notifications through Set, plus a plain Id that starts empty.
 */
using Microsoft.Maui;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public abstract class ActionCellBaseViewModel : ControlViewModelBase
{
    private string _title;
    private TextType _textType;

    public ActionCellBaseViewModel(string title)
    {
        _title = title;
        Id = string.Empty;
    }

    public virtual string Title
    { 
        get => _title; 
        set => Set(ref _title, value);
    }

    public TextType TextType
    {
        get => _textType;
        set => Set(ref _textType, value);
    }

    public string Id { get; set; }
}
