/*
 * Parses a radio item's image dictionary, whose keys look like "WIDTHxHEIGHT", into sized images
 * whose URLs are moved to https. It then picks the smallest image that meets a minimum size, or
 * falls back to the widest one.
 */
using OneApp.Core.Models.Media;

namespace OneApp.Sources.Radio.Extensions;

public static class NetRadioItemExtensions
{
    public class Image
    {
        Image((int, int) size, string imageUrl)
        {
            Size = size;
            ImageAddress = imageUrl.StartsWith("https://") ? imageUrl : imageUrl.Replace("http://", "https://");
        }

        public (int, int) Size { get; }
        public string ImageAddress { get; }

        public static Image? Create(KeyValuePair<string, string> keyValuePair)
        {
            // For example, "300x200" gives width 300 and height 200. Parts after the second are
            // ignored, and a key without an 'x' returns null.
            var keyParts = keyValuePair.Key.Split('x');
            if (keyParts.Count() < 2)
                return null;
            
            if (!int.TryParse(keyParts[0], out var width))
                return null;
            if (!int.TryParse(keyParts[1], out var height))
                return null;

            return new Image((width, height), keyValuePair.Value); 
        }
    }
    
    public static List<Image> GetImages(this NetRadioInfo item)
    {
        // Entries whose key cannot be parsed are dropped, so the list may be shorter than the
        // dictionary.
        return item.ImageDictionary.Select(Image.Create).Where(i => i != null).Cast<Image>().ToList();
    }

    public static Image? GetImageOfSize(this NetRadioInfo item, int minSize)
    {
        // Find image reasonably close to size.
        // Default to not quite optimal if not available
        
        var images = item.GetImages();
        var relevant = images.Where(i => i.Size.Item1 >= minSize && i.Size.Item2 >= minSize);
        // Widths alone choose the result. With sizes 100x100, 300x300 and 600x600: minSize 250
        // returns 300, and minSize 1000 falls back to 600. If there are no images at all, the
        // result is null.
        return relevant.FirstOrDefault(i => i.Size.Item1 == relevant.Min(j => j.Size.Item1)) ??
               images.FirstOrDefault(i => i.Size.Item1 == images.Max(j => j.Size.Item1));
    }
}
