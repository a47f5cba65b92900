/*
 * Maps a slider position centred on zero to a mount angle between zero and the configured maximum,
 * and back again.
 */
namespace OneApp.Application.Helpers.TVStand;

public class MountAnglesHelper
{
	public const float MinMountAngle = 0f;

	public const float MaxMountAngle = 60f;

	private float _maxAngle;

	public float MaxAngle => _maxAngle;

	public MountAnglesHelper(float maxAngle = MaxMountAngle)
	{
		_maxAngle = maxAngle;
	}

	/// <summary>
	/// Slider -5 gives 0, slider 0 gives half the maximum, and slider 5 gives the maximum; with the
	/// default of 60 these are 0, 30 and 60.
	/// </summary>
	public float ConvertFromSliderValue(float angle)
	{
		angle += 5f;
		return _maxAngle * (angle / 10f);
	}

	public float ConvertToSliderValue(float angle)
	{
		return angle / _maxAngle * 10f - 5f;
	}

	public float ConvertToCalibrationValue(float angle)
	{
		return angle - MinMountAngle;
	}

	public float ConvertFromLeftCalibrationValue(float angle)
	{
		return angle - MinMountAngle;
	}
}
