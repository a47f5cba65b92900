using OneApp.Core.Models.Enums;

namespace GALDALIA.Mobile.Features.Products.MozartBetaFeedback
{
    /// <summary>
    /// One choice of the beta feedback form: its category, code and display text.
    /// </summary>
    public class MozartBetaFeedbackKeyValue
    {
        public MozartBetaFeedbackKeyValue(MozartBetaFeedbackDictionaryEnum type, string key, string value)
        {
            Type = type;
            Key = key;
            Value = value;
        }

        public MozartBetaFeedbackDictionaryEnum Type { get; }

        public string Key { get; }

        public string Value { get; }
    }
}
