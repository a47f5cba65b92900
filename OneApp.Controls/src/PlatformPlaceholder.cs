/*
 * Empty public class with no members, state or behavior.
 */
namespace OneApp.Controls;
public class PlatformPlaceholder
{
}
