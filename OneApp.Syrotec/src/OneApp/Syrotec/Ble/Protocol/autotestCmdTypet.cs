using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the autotestCmdType_t enum
    /// </summary>
    [ProtoContract(Name = @"autotestCmdType_t")]
    public enum autotestCmdTypet
    {

        /// <summary>
        /// Defines the autotest_test_1 enum member
        /// </summary>
        [ProtoEnum(Name = @"autotest_test_1")]
        AutotestTest1 = 0,


        /// <summary>
        /// Defines the autotest_test_2 enum member
        /// </summary>
        [ProtoEnum(Name = @"autotest_test_2")]
        AutotestTest2 = 1
    }
}
