using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Images;
using OneApp.Strings;

namespace OneApp.Controls.Converters.Accessibility;

/// <summary>
/// Describes an icon for screen readers. Icons with a spoken text of their own get it; any other
/// icon is read as its name split into words, so ExternalLink reads "External Link". Null gives an
/// empty string.
/// </summary>
public class SemanticImageTypeToStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not ImageType imageType)
        {
            return string.Empty;
        }

        return imageType switch
        {
            ImageType.RightChevron => FeatureResources.VoiceOverChevron,
            ImageType.Refresh => FeatureResources.VoiceOverRefresh,
            ImageType.ExternalLink or ImageType.ExternalLinkGray => FeatureResources.VoiceOverLink,
            _ => Regex.Replace(imageType.ToString(), "(?<=[a-z])(?=[A-Z])", " ").Replace('_', ' ')
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
