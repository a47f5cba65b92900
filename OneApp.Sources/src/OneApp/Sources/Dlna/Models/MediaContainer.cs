/*
 * Create builds an empty container and fills it from the XML element through the base class's
 * property setup. Because it hides the base Create, calls through this type return a
 * MediaContainer.
 */
using System.Xml.Linq;

namespace OneApp.Sources.Dlna.Models;

public class MediaContainer : MediaObject
{
    public new static MediaContainer Create(XElement element)
    {
        var container = new MediaContainer();
        container.SetPropertiesFromElement(element);
        return container;
    }
}
