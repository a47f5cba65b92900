/*
 * Voice assistant kinds. BuiltIn is 0 and so the default.
 */
namespace OneApp.Core.Models.Product;

public enum VoiceAssistantType
{
	BuiltIn,
	GoogleAssistant
}
