/*
 * Holds an RGB color as three floats and builds one from hue, saturation and value; the int
 * constructor divides each channel by 255 and chains to the float one, so 255 becomes 1.0.
 */
namespace OneApp.Common;

public class SharedColor
{
	public SharedColor(int r, int g, int b) : this(r / 255f, g / 255f, b / 255f)
	{
	}

	public SharedColor(float r, float g, float b)
	{
		Red = r;
		Green = g;
		Blue = b;
	}

	public float Red { get; set; }
	public float Green { get; set; }
	public float Blue { get; set; }

	/// <summary>
	/// Takes h in degrees and s, v in percent; h=120, s=100, v=100 gives sector 2 with fraction 0,
	/// so a=0, c=0 and the result is (0,1,0).
	/// </summary>
	public static SharedColor FromHsv(float h, float s, float v)
	{
		const float threshold = 0.001f;
		h /= 360.0f;
		s /= 100.0f;
		v /= 100.0f;

		var red = v;
		var green = v;
		var blue = v;
		// Near-zero saturation skips the sector math and yields grey, all channels equal to v.
		if (Math.Abs(s) > threshold)
		{
			h *= 6.0f;
			// A hue of 360 degrees wraps to 0, landing in sector 0 instead of the default branch.
			if (Math.Abs(h - 6.0f) < threshold)
				h = 0.0f;
			var integerPart = (int) h;
			var a = v * (1.0f - s);
			var b = v * (1.0f - s * (h - integerPart));
			var c = v * (1.0f - s * (1.0f - (h - integerPart)));
			switch (integerPart)
			{
				case 0:
					red = v;
					green = c;
					blue = a;
					break;
				case 1:
					red = b;
					green = v;
					blue = a;
					break;
				case 2:
					red = a;
					green = v;
					blue = c;
					break;
				case 3:
					red = a;
					green = b;
					blue = v;
					break;
				case 4:
					red = c;
					green = a;
					blue = v;
					break;
				default:
					red = v;
					green = a;
					blue = b;
					break;
			}
		}

		return new SharedColor(red, green, blue);
	}
}
