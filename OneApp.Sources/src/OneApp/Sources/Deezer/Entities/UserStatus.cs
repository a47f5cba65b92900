namespace OneApp.Sources.Deezer.Entities
{
    /// <summary>
    /// Account tiers as returned by the user API.
    /// </summary>
    public enum UserStatus
    {
        Unknown = 0,
        /// <summary>
        /// Unknown and Freemium share the value 0, so a status of 0 matches both names.
        /// </summary>
        Freemium = 0,
        Premium = 1,
        PremiumPlusElite = 2,
        /// <summary>
        /// The names the sign-in and Flow checks use for the two paid tiers.
        /// </summary>
        Active = Premium,
        Trial = PremiumPlusElite,
        Registered = Premium,
        Pending = PremiumPlusElite
    }
}
