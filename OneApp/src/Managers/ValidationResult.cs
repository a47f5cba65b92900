/*
 * Mutable result holding a validity flag and a message.
 */
namespace OneApp.Managers;

public class ValidationResult
{
    public bool IsValid { get; set; }

    public string Message { get; set; }
}
