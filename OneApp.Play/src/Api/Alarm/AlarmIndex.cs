/*
 * Two-value enum identifying alarm A (0) or alarm B (1).
 */
namespace OneApp.Play.Api.Alarm;

public enum AlarmIndex
{
    A,
    B,
}
