/*
 * Body of one punch: a transaction type, up to fifteen labor level detail IDs, a location, an
 * employee note and a transaction ID.
 */
namespace OneApp.Models
{
    public class PunchRequestModel
    {
        /// <summary>
        /// Numbering starts at 2, so ClockOut is 3, StartLunch 4, and so on up to Transfer at 8.
        /// </summary>
        public enum TransactionTypes
        {
            ClockIn = 2,
            ClockOut,
            StartLunch,
            EndLunch,
            StartBreak,
            EndBreak,
            Transfer
        }

        public TransactionTypes TransactionType { get; set; }
        public int LLDetailID1 { get; set; }
        public int LLDetailID2 { get; set; }
        public int LLDetailID3 { get; set; }
        public int LLDetailID4 { get; set; }
        public int LLDetailID5 { get; set; }
        public int LLDetailID6 { get; set; }
        public int LLDetailID7 { get; set; }
        public int LLDetailID8 { get; set; }
        public int LLDetailID9 { get; set; }
        public int LLDetailID10 { get; set; }
        public int LLDetailID11 { get; set; }
        public int LLDetailID12 { get; set; }
        public int LLDetailID13 { get; set; }
        public int LLDetailID14 { get; set; }
        public int LLDetailID15 { get; set; }
        public bool LLPrompted { get; set; }
        /// <summary>
        /// These coordinates are decimals, but PlatformServices.LocationDetails holds doubles, so
        /// copying between them needs an explicit conversion.
        /// </summary>
        public decimal Longitude { get; set; }
        public decimal Latitude { get; set; }
        public decimal Accuracy { get; set; }
        public string EmpNote { get; set; }
        public string TransactionID { get; set; }
    }
}
