// Stand-in for CommunityToolkit.Maui (not served): a header above a content view. Tapping the
// header toggles IsExpanded and then runs Command; the content is shown only while expanded.
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Views;

public class Expander : ContentView
{
    public static readonly BindableProperty IsExpandedProperty =
        BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay,
            propertyChanged: (bindable, _, _) => ((Expander)bindable).UpdateContentVisibility());

    private readonly VerticalStackLayout _layout = new() { Spacing = 0 };
    private readonly TapGestureRecognizer _headerTap = new();
    private View? _header;
    private View? _content;

    public Expander()
    {
        _headerTap.Tapped += OnHeaderTapped;
        base.Content = _layout;
    }

    public View? Header
    {
        get => _header;
        set
        {
            if (_header is not null)
            {
                _header.GestureRecognizers.Remove(_headerTap);
                _layout.Remove(_header);
            }

            _header = value;
            if (_header is not null)
            {
                _header.GestureRecognizers.Add(_headerTap);
                _layout.Insert(0, _header);
            }

            OnPropertyChanged();
        }
    }

    public new View? Content
    {
        get => _content;
        set
        {
            if (_content is not null)
            {
                _layout.Remove(_content);
            }

            _content = value;
            if (_content is not null)
            {
                _layout.Add(_content);
                UpdateContentVisibility();
            }

            OnPropertyChanged();
        }
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    public ICommand? Command { get; set; }

    private void OnHeaderTapped(object? sender, TappedEventArgs e)
    {
        IsExpanded = !IsExpanded;
        if (Command?.CanExecute(null) == true)
        {
            Command.Execute(null);
        }
    }

    private void UpdateContentVisibility()
    {
        if (_content is not null)
        {
            _content.IsVisible = IsExpanded;
        }
    }
}
