/*
 * Default and maximum volume levels. IsValid needs a non-negative default and a positive maximum,
 * for example default 20 with maximum 50.
 */
namespace OneApp.Core.Models.Product.Sound
{
	public class VolumeSettings
	{
        public int DefaultLevel { get; set; }

        public int MaximumLevel { get; set; }

        public bool IsValid => DefaultLevel >= 0 && MaximumLevel > 0;

        public override string ToString()
        {
            return $"Default: {DefaultLevel}, Maximum: {MaximumLevel}";
        }
    }
}
