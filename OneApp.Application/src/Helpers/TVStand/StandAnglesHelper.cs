/*
 * Converts between a slider position, a stand angle between the counter-clockwise and clockwise
 * limits, and a calibration offset measured from MidStandValue.
 */
namespace OneApp.Application.Helpers.TVStand;

public class StandAnglesHelper
{
	public const float AutomaticThreshold = 3f;

	public const float MinStandValue = 2f;

	public const float MidStandValue = 37f;

	public const float MaxStandValue = 72f;

	private readonly float _minAngle;

	private readonly float _maxAngle;

	public float MinAngle => _minAngle;

	public float MaxAngle => _maxAngle;

	public StandAnglesHelper(float clockWise = MaxStandValue, float counterClockWise = MinStandValue)
	{
		_minAngle = counterClockWise;
		_maxAngle = clockWise;
	}

	/// <summary>
	/// The slider runs opposite to the angle. With the defaults of 2 and 72, slider -5 gives 72,
	/// slider 0 gives 37 and slider 5 gives 2.
	/// </summary>
	public float ConvertFromSliderValue(float angle)
	{
		angle += 5f;
		float percent = angle * 10f;
		float anglePerPercent = (_maxAngle - _minAngle) / 100f;
		return _maxAngle - anglePerPercent * percent;
	}

	public float ConvertToSliderValue(float angle)
	{
		float angleRange = _maxAngle - _minAngle;
		float percent = (angle - _minAngle) / angleRange * 100f;
		return 10f - percent / 10f - 5f;
	}

	public bool IsCalibrationRightAngle(float angle)
	{
		return angle < MidStandValue;
	}

	/// <summary>
	/// Returns the distance from MidStandValue, which is positive on either side: 30 gives 7 on the
	/// right, and 45 gives 8 on the left. IsCalibrationRightAngle tells which From converter
	/// reverses it.
	/// </summary>
	public float ConvertToCalibrationValue(float angle)
	{
		if (IsCalibrationRightAngle(angle))
		{
			return MidStandValue - angle;
		}
		return angle - MidStandValue;
	}

	public float ConvertFromLeftCalibrationValue(float angle)
	{
		return angle + MidStandValue;
	}

	public float ConvertFromRightCalibrationValue(float angle)
	{
		return MidStandValue - angle;
	}
}
