/*
 * Binding converter that turns a plain string into formatted text with links. It hands the command
 * supplied at construction to TidalArtistBioHelper, so links built from the text can use it. Only
 * one-way conversion is supported.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using OneApp.Helpers.Music;

namespace OneApp.Converters.Music;

public class TextToFormattedTextConverter : IValueConverter
{
    private readonly ICommand _goToDetailsCommand;

    public TextToFormattedTextConverter(ICommand goToDetailsCommand)
    {
        _goToDetailsCommand = goToDetailsCommand;
    }

    /// <summary>
    /// Converter string to formatted text with links
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A null or non-string value becomes an empty string, so the helper is never given null.
        string formattedText = value as string ?? string.Empty;
        return TidalArtistBioHelper.GetFormattedStringWithLinks(formattedText, _goToDetailsCommand);
    }

    /// <summary>
    /// Convert back not supported for formatted text 
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
