/*
 * Lets XAML look up localized strings by key: Text names an entry in this assembly's
 * GlobalResource resources, read for CultureInfo.CurrentCulture.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneApp.Extensions
{
    // You exclude the 'Extension' suffix when using in Xaml markup
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        private const string ResourceId = "OneApp.Resources.GlobalResource";

        static readonly ResourceManager resourceManager =
        new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
            {
                return null;
            }

            // A key with no matching resource also yields null, since ResourceManager.GetString
            // returns null then.
            return resourceManager.GetString(Text, CultureInfo.CurrentCulture);
        }
    }
}
