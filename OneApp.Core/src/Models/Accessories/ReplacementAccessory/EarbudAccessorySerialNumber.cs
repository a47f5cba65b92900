using System;

namespace OneApp.Core.Models.Accessories.ReplacementAccessory.DE10
{
    /// <summary>
    /// Lowest earbud and case software that can pair a replacement earbud. No minimum is given
    /// anywhere in the code, so the floor of 0.0.0 lets any parsable version pass.
    /// </summary>
    public static class EarbudAccessorySerialNumber
    {
        public static readonly Version EarbudMinimumVersion = new(0, 0, 0);
        public static readonly Version CaseMinimumVersion = new(0, 0, 0);
    }
}

namespace OneApp.Core.Models.Accessories.ReplacementAccessory.DE11
{
    /// <summary>
    /// As for DE10: no minimum is given anywhere in the code, so the floor is 0.0.0.
    /// </summary>
    public static class EarbudAccessorySerialNumber
    {
        public static readonly Version EarbudsMinimumVersion = new(0, 0, 0);
        public static readonly Version CaseMinimumVersion = new(0, 0, 0);
    }
}
