/*
 * Converts Mozart room-compensation states and current measurements to the core enums by matching
 * enum member names. Any state name that has no core counterpart throws NotImplementedException
 * instead of falling back to a default.
 */
using OneApp.Core.Models.Product.RoomCompensation;

namespace OneApp.Mozart.Extensions;

internal static class MozartRoomCompensationExtensions
{
	public static RoomCompensationStateValueState Convert(this MozartRoomCompensationStateValue stateValue)
	{
		if(Enum.TryParse(stateValue.State.ToString(), out RoomCompensationStateValueState state))
		{
			return state;
		}
		throw new NotImplementedException($"{stateValue.State} is not implemented");
	}

	public static RoomCompensationCurrentMeasurement Convert(this MozartRoomCompensationCurrentMeasurement measurement)
	{
		// Only SpeakerId and the parsed State are copied to the core measurement.
		if(Enum.TryParse(measurement.State.ToString(), out RoomCompensationCurrentMeasurementState state))
		{
			return new RoomCompensationCurrentMeasurement()
			{
				SpeakerId = measurement.SpeakerId,
				State = state
			};
		}
		throw new NotImplementedException($"{measurement.State} is not implemented");
	}
}
