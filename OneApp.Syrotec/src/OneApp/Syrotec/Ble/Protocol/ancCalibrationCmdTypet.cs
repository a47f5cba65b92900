/*
 * Protobuf enum naming which ANC calibration target a command addresses: feedforward, feedback or
 * headphone, each for the left or right side.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"ancCalibrationCmdType_t")]
    public enum ancCalibrationCmdTypet
    {
        /// <summary>
        /// Zero, the value an unset field decodes to, names no target.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"anc_calibration_cmd_na")]
        AncCalibrationCmdNa = 0,
        /// <summary>
        /// Each pair after zero goes left then right, so odd values are left and even nonzero
        /// values are right; for example, 3 is feedback left.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"anc_calibration_cmd_feedforward_left")]
        AncCalibrationCmdFeedforwardLeft = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_calibration_cmd_feedforward_right")]
        AncCalibrationCmdFeedforwardRight = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_calibration_cmd_feedback_left")]
        AncCalibrationCmdFeedbackLeft = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_calibration_cmd_feedback_right")]
        AncCalibrationCmdFeedbackRight = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_calibration_cmd_headphone_left")]
        AncCalibrationCmdHeadphoneLeft = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_calibration_cmd_headphone_right")]
        AncCalibrationCmdHeadphoneRight = 6,
    }
}
