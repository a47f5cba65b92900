/*
 * Plain settable set of seven float values, Gx1, Gx2, Gy1, Gy2, Gz, K5 and K6, with no logic.
 */
namespace OneApp.Core.Models.Product.Sound.ToneTouch
{
    public class ToneTouchResult
    {
        public float Gx1 { get; set; }
        public float Gx2 { get; set; }
        public float Gy1 { get; set; }
        public float Gy2 { get; set; }
        public float Gz { get; set; }
        public float K5 { get; set; }
        public float K6 { get; set; }
    }
}
