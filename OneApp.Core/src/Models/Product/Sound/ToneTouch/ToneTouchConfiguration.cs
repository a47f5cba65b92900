/*
 * Converts a tone position, with X and Y in [-1, 1] and Z in [0, 1], to and from two DSP byte
 * layouts. The 24-byte V1 layout carries gains and filter coefficients derived from the position,
 * so reading it back recovers X and Y by searching the gain curve. The 6-byte V2 layout carries X,
 * Y and Z directly as big-endian 16-bit fractions. Parsing bad input yields a zeroed, disabled
 * configuration, while encoding throws when a coordinate is out of range. Helpers also rotate
 * points inside the square pad and map them to screen coordinates.
 */
namespace OneApp.Core.Models.Product.Sound.ToneTouch
{
    using System;
    using System.Drawing;
    using System.Linq;
    using OneApp.Core.Models.Product.Configurations;

    public class ToneTouchConfiguration : IEquatable<ToneTouchConfiguration>, IHaveIxsavexCoordinates
    {
        /// <summary>
        /// Exact payload sizes in bytes. The Create methods reject any other length, and V1DspData
        /// checks its output against the 24.
        /// </summary>
        private const int V2DataLength = 6;
        private const int V1DataLength = 24;
        private readonly double _x;
        private readonly double _y;
        private readonly double _z;
        private readonly bool _enabled;

        /// <summary>
        /// X, Y and Z are zero and Enabled stays false, which is the state the Create methods fall
        /// back to.
        /// </summary>
        public ToneTouchConfiguration()
        {
            X = Y = Z = 0;
        }

        /// <summary>
        /// Rebuilds a position from V1-style gain pairs, searching each pair back to one axis
        /// value, and recovers Z by doubling gz. Unlike CreateV1Config, the result is not
        /// range-checked.
        /// </summary>
        public ToneTouchConfiguration(float gx1, float gx2, float gy1, float gy2, float gz, bool enabled)
        {
            X = EstimateInputFromG1(gx1, gx2);
            Y = EstimateInputFromG1(gy1, gy2);
            Z = 2 * gz;
            Enabled = enabled;
        }

        public ToneTouchConfiguration(double x, double y, double z, bool enabled, string presetName = null, string originalPresetName = "")
        {
            _x = x;
            _y = y;
            _z = z;
            _enabled = enabled;
            // Only X and Y are clamped here. Z is stored as given, so an out-of-range Z can only
            // fail later, in GetDspData.
            _x = Math.Max(-1, Math.Min(_x, 1));
            _y = Math.Max(-1, Math.Min(_y, 1));
            X = (float)_x;
            Y = (float)_y;
            Z = (float)_z;
            Enabled = _enabled;
            PresetName = presetName;
            OriginalPresetName = originalPresetName;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Z { get; set; }

        public bool Enabled { get; set; }

        public string PresetName { get; set; }

        public string OriginalPresetName { get; set; }

        public static ToneTouchConfiguration CreateV1Config(byte[] data)
        {
            var config = new ToneTouchConfiguration();
            if (data == null || data.Length != V1DataLength)
            {
                // Null or wrong-length input gives the neutral, disabled configuration instead of
                // throwing.
                config.X = config.Y = config.Z = 0;
                config.Enabled = false;
                return config;
            }

            // Byte 0 is reserved and not read. Bytes 12 to 23, the filter coefficients, are also
            // skipped because they follow from Z.
            byte enabledByte = data[1];
            byte[] x1BytesRaw = config.Slice(data, 2, 2);
            byte[] x2BytesRaw = config.Slice(data, 4, 2);

            byte[] y1BytesRaw = config.Slice(data, 6, 2);
            byte[] y2BytesRaw = config.Slice(data, 8, 2);

            byte[] zBytesRaw = config.Slice(data, 10, 2);

            float gx1 = config.FloatFromFractionalData(x1BytesRaw);
            float gx2 = config.FloatFromFractionalData(x2BytesRaw);
            float gy1 = config.FloatFromFractionalData(y1BytesRaw);
            float gy2 = config.FloatFromFractionalData(y2BytesRaw);
            float gz = config.FloatFromFractionalData(zBytesRaw);

            // Each axis was written as the gain pair at +value and -value. The search finds the
            // grid value, in steps of 0.002, whose pair lies closest. Z undoes the halving done on
            // encode.
            config.X = config.EstimateInputFromG1(gx1, gx2);
            config.Y = config.EstimateInputFromG1(gy1, gy2);
            config.Z = 2 * gz;
            // A zero flag byte means enabled, matching V1DspData, which writes 1 for disabled.
            config.Enabled = enabledByte == 0;

            // Z = 2 * gz can reach [-2, 2), so anything outside the valid box resets to zero and
            // disabled.
            if (!config.IsValid())
            {
                config.X = config.Y = config.Z = 0;
                config.Enabled = false;
            }

            return config;
        }

        public static ToneTouchConfiguration CreateV2Config(byte[] data)
        {
            var config = new ToneTouchConfiguration();
            if (data == null || data.Length != V2DataLength)
            {
                config.X = config.Y = config.Z = 0;
                config.Enabled = false;
                return config;
            }

            byte[] xBytesRaw = config.Slice(data, 0, 2);
            byte[] yBytesRaw = config.Slice(data, 2, 2);
            byte[] zBytesRaw = config.Slice(data, 4, 2);

            // Two-byte fractions decode to [-1, 1 - 2^-15], so X and Y always pass IsValid and
            // only a negative Z can fail it.
            config.X = config.FloatFromFractionalData(xBytesRaw);
            config.Y = config.FloatFromFractionalData(yBytesRaw);
            config.Z = config.FloatFromFractionalData(zBytesRaw);

            // V2 data has no flag byte, so enabled simply means the decoded values are in range.
            config.Enabled = config.IsValid();

            if (!config.Enabled)
            {
                config.X = config.Y = config.Z = 0;
            }

            return config;
        }

        /// <summary>
        /// Rotates a point in the [-1, 1] square while keeping its fraction of the way from the
        /// center to the square's edge. For example, (0.5, 0) is halfway to an edge at distance 1.
        /// Rotated by pi/4, the edge lies at sqrt(2), giving magnitude 0.707 and the point (0.5,
        /// 0.5). The origin maps to itself.
        /// </summary>
        public (float, float) NormalizedRotatedPoint((float, float) point, float radians)
        {
            float magnitude = this.MagnitudeOfPoint(point);
            float inputAngle = (float)Math.Atan2(point.Item2, point.Item1);
            float startMaxMagnitude = this.DistanceToUnitBounds(inputAngle);

            if (!(startMaxMagnitude >= 0 && startMaxMagnitude <= Math.Sqrt(2.0) + 0.001))
            {
                throw new InvalidOperationException("startMaxMagnitude should be within [0..sqrt(2)], was " + Convert.ToString(startMaxMagnitude));
            }

            float normalizedMagnitude = magnitude / startMaxMagnitude;

            float rotatedAngle = inputAngle + radians;

            // Only one 2-pi correction is applied, so a rotation larger than a full turn can leave
            // the angle outside [-pi, pi] and throw below.
            if (rotatedAngle > Math.PI)
            {
                rotatedAngle = (float)(rotatedAngle - (2 * Math.PI));
            }
            else if (rotatedAngle < -Math.PI)
            {
                rotatedAngle = (float)(rotatedAngle + (2 * Math.PI));
            }

            if (!(rotatedAngle >= -Math.PI - 0.001 && rotatedAngle <= Math.PI + 0.001))
            {
                throw new InvalidOperationException($"rotatedAngle should be within [-pi..pi], was {rotatedAngle}");
            }

            var endMaxMagnitude = this.DistanceToUnitBounds(rotatedAngle);

            if (!(endMaxMagnitude >= 0 && endMaxMagnitude <= Math.Sqrt(2.0) + 0.001))
            {
                throw new InvalidOperationException("endMaxMagnitude should be within [0..sqrt(2)], was " + endMaxMagnitude.ToString());
            }

            float rotatedMagnitude = normalizedMagnitude * endMaxMagnitude;

            float newX = (float)(rotatedMagnitude * Math.Cos(rotatedAngle));
            float newY = (float)(rotatedMagnitude * Math.Sin(rotatedAngle));

            return (newX, newY);
        }

        /// <summary>
        /// Maps pad x from [-1, 1] to [0, width] and flips y, so +1 becomes the top edge (0) and -1
        /// the bottom (height). The center (0, 0) becomes (width / 2, height / 2).
        /// </summary>
        public PointF ConvertEqualizerPointToScreenCoordinate(float width, float height, double x, double y)
        {
            double xCoordinate = x + 1;
            double yCoordinate = ((y * -1) + 1);

            double screenXCoordinate = xCoordinate * width / 1;
            double screenYCoordinate = yCoordinate * height / 1;

            double halvedScreenXCoordinate = screenXCoordinate * 0.5;
            screenYCoordinate = screenYCoordinate * 0.5;
            return new PointF((float)halvedScreenXCoordinate, (float)screenYCoordinate);
        }

        /// <summary>
        /// Scales value by the absolute positive or negative limit, chosen by its sign, and
        /// BackwardLimit divides by the same limit to undo it. With limits 0.8 and 0.6, 0.5 goes to
        /// 0.4 and -0.5 to -0.3, and back again.
        /// </summary>
        public float ForwardLimit(float value, float positiveLimit, float negativeLimit)
        {
            float limit = value > 0 ? positiveLimit : negativeLimit;
            return value * Math.Abs(limit);
        }

        public float BackwardLimit(float value, float positiveLimit, float negativeLimit)
        {
            float limit = value >= 0 ? positiveLimit : negativeLimit;
            return value / Math.Abs(limit);
        }

        /// <summary>
        /// Computes the same gains as V1DspData but only the 48000 Hz coefficients. K5 comes from
        /// the frequency 1500 * Z + 250 (250 to 1750) and K6 from 250 - 100 * Z (150 to 250).
        /// </summary>
        public ToneTouchResult GetToneTouch()
        {
            float gx1 = this.EvaluateGainFunction(this.X);
            float gx2 = this.EvaluateGainFunction(-this.X);

            float gy1 = this.EvaluateGainFunction(this.Y);
            float gy2 = this.EvaluateGainFunction(-this.Y);
            float gz = 0.5f * this.Z;

            float f = 1500 * this.Z + 250;
            float k5 = (-100 * this.Z) + 250;
            float k = this.EvaluateKWithF(f, 48000f);
            float k2 = this.EvaluateKWithF(k5, 48000f);

            return new ToneTouchResult
            {
                Gx1 = gx1,
                Gx2 = gx2,
                Gy1 = gy1,
                Gy2 = gy2,
                Gz = gz,
                K5 = k,
                K6 = k2,
            };
        }

        /// <summary>
        /// Exact float comparison. Preset names are ignored, matching GetHashCode.
        /// </summary>
        /// <summary>
        /// Same position when each axis differs by no more than 0.01; unless onlyCoordinates is
        /// set, a configuration must also agree on Enabled. Null is never equal.
        /// </summary>
        public bool AreEqual(IHaveIxsavexCoordinates other, bool onlyCoordinates = false)
        {
            // Because of the 0.01 tolerance, two configurations can be AreEqual yet differ under
            // Equals, which compares exactly.
            if (other == null || Math.Abs(X - other.X) > 0.01 || Math.Abs(Y - other.Y) > 0.01 || Math.Abs(Z - other.Z) > 0.01)
            {
                return false;
            }

            return onlyCoordinates || other is not ToneTouchConfiguration configuration || configuration.Enabled == Enabled;
        }

        public bool Equals(ToneTouchConfiguration other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z))
            {
                return Enabled == other.Enabled;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((ToneTouchConfiguration)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.X, this.Y, this.Z, this.Enabled);
        }

        /// <summary>
        /// Copies only the coordinates; Enabled and both preset name properties are not carried
        /// into the preset.
        /// </summary>
        public ToneTouchPresets GetTonePreset(string name, string id)
        {
            return new ToneTouchPresets()
            {
                X = X,
                Y = Y,
                Z = Z,
                Name = name,
                Id = id,
            };
        }

        /// <summary>
        /// The range checks cover both layouts, including V2, which writes the coordinates without
        /// further validation.
        /// </summary>
        public byte[] GetDspData(bool isV2Config)
        {
            if (X < -1 || X > 1)
            {
                throw new InvalidOperationException("X must be within [-1..1]");
            }

            if (Y < -1 || Y > 1)
            {
                throw new InvalidOperationException("Y must be within [-1..1]");
            }

            if (Z < 0 || Z > 1)
            {
                throw new InvalidOperationException("Z must be within [0..1]");
            }

            if (isV2Config)
            {
                return V2DspData();
            }

            return V1DspData();
        }

        /// <summary>
        /// Encodes a value in [-1, 1] as a big-endian signed 16-bit fraction. Positive values scale
        /// by 32767 and others by 32768, then truncate toward zero. For example, 0.5 gives 16383
        /// (bytes 3F FF) and -1 gives -32768 (bytes 80 00).
        /// </summary>
        private byte[] ConvertFloatTo16FloatInToBytes(float val)
        {
            float n;
            if (val > 0f)
            {
                n = val * 32767;
            }
            else
            {
                n = val * 32768;
            }

            var bytes = BitConverter.GetBytes((short)n);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }

            return bytes;
        }

        private byte[] V2DspData()
        {
            var stream = new System.IO.MemoryStream(6);
            stream.Write(this.ConvertFloatTo16FloatInToBytes(X), 0, 2);
            stream.Write(this.ConvertFloatTo16FloatInToBytes(Y), 0, 2);
            stream.Write(this.ConvertFloatTo16FloatInToBytes(Z), 0, 2);
            if (stream.Length != 6)
            {
                throw new InvalidOperationException("Result data should be 24 bytes.");
            }

            return stream.ToArray();
        }

        /// <summary>
        /// Byte 0 is reserved (0) and byte 1 is the flag (1 when disabled). Bytes 2 to 11 hold the
        /// five gains as 2-byte fractions and bytes 12 to 23 hold four 3-byte coefficients.
        /// </summary>
        private byte[] V1DspData()
        {
            // Each axis becomes a gain pair at +value and -value. The cubic keeps both within
            // about [-0.0034, 0.9965], inside the fraction encoder's range.
            float gx1 = this.EvaluateGainFunction(this.X);
            float gx2 = this.EvaluateGainFunction(-this.X);

            float gy1 = this.EvaluateGainFunction(this.Y);
            float gy2 = this.EvaluateGainFunction(-this.Y);
            float gz = 0.5f * this.Z;

            // As Z goes from 0 to 1, a runs from 250 to 1750 and b from 150 to 250. Both are
            // converted at 44100 and 48000 Hz and written as a/44100, a/48000, b/44100, b/48000.
            float a = 1500 * this.Z + 250f;
            float b = (-100 * this.Z) + 250f;

            var k = this.EvaluateKWithF(a, 44100f);
            var k2 = this.EvaluateKWithF(a, 48000f);
            var k3 = this.EvaluateKWithF(b, 44100f);
            var k4 = this.EvaluateKWithF(b, 48000f);
            byte reserved = 0;
            byte enabledByte = Convert.ToByte(!Enabled);

            var stream = new System.IO.MemoryStream(V1DataLength);
            stream.WriteByte(reserved);
            stream.WriteByte(enabledByte);
            stream.Write(this.FractionalDataFromFloat(gx1, 2), 0, 2);
            stream.Write(this.FractionalDataFromFloat(gx2, 2), 0, 2);
            stream.Write(this.FractionalDataFromFloat(gy1, 2), 0, 2);
            stream.Write(this.FractionalDataFromFloat(gy2, 2), 0, 2);
            stream.Write(this.FractionalDataFromFloat(gz, 2), 0, 2);

            stream.Write(this.FractionalDataFromFloat(k, 3), 0, 3);
            stream.Write(this.FractionalDataFromFloat(k2, 3), 0, 3);
            stream.Write(this.FractionalDataFromFloat(k3, 3), 0, 3);
            stream.Write(this.FractionalDataFromFloat(k4, 3), 0, 3);

            if (stream.Length != 24)
            {
                throw new InvalidOperationException("Result data should be 24 bytes.");
            }

            return stream.ToArray();
        }

        /// <summary>
        /// Measures the distance from the center to the square's edge along angle. The angle is
        /// folded into [0, pi/2], then 1/cos is used up to pi/4 and cot/cos (that is, 1/sin)
        /// beyond, giving 1 on an axis and sqrt(2) on a diagonal.
        /// </summary>
        private float DistanceToUnitBounds(float angle)
        {
            angle = Math.Abs(angle);
            angle = angle > (float)(Math.PI / 2) ? angle - (float)(Math.PI / 2) : angle;
            float tan = 1.0f;

            if (angle > Convert.ToSingle(Math.PI / 4))
            {
                tan = 1 / (float)Math.Tan(angle);
            }

            return tan / (float)Math.Cos(angle);
        }

        private float MagnitudeOfPoint((float, float) point)
        {
            return (float)Math.Sqrt((point.Item1 * point.Item1) + (point.Item2 * point.Item2));
        }

        /// <summary>
        /// Inverts the gain curve by brute force, trying x from -1 to 0.998 in steps of 0.002. Each
        /// x is scored by the squared distance of its (+x, -x) gain pair to the target, and the
        /// first best is kept. The pair for 0.5 returns 0.5 at step 750.
        /// </summary>
        private float EstimateInputFromG1(float g1, float g2)
        {
            float x = 0;
            float minVal = 1000;
            for (int i = 0; i < 1000; i++)
            {
                float x1 = ((i * 2) / 1000f) - 1;
                float g1Test = this.EvaluateGainFunction(x1);
                float g2Test = this.EvaluateGainFunction(-x1);

                float distance = (float)(Math.Pow(g1Test - g1, 2) + Math.Pow(g2Test - g2, 2));
                if (distance < minVal)
                {
                    x = x1;
                    minVal = distance;
                }
            }

            return x;
        }

        private T[] Slice<T>(T[] input, int startIndex, int count)
        {
            return input.Skip(startIndex).Take(count).ToArray();
        }

        private bool IsValid()
        {
            return (X >= -1 && X <= 1) && (Y >= -1 && Y <= 1) && (Z >= 0 && Z <= 1);
        }

        /// <summary>
        /// Decodes a big-endian fixed-point fraction of 1 to 4 bytes, where the first bit weighs -1
        /// and bit k after it weighs 2^-k. For example, 40 00 gives 0.5 and C0 00 gives -1 + 0.5 =
        /// -0.5.
        /// </summary>
        private float FloatFromFractionalData(byte[] data)
        {
            int precision = data.Length;
            if (precision == 0 || precision > 4)
            {
                throw new ArgumentException("Precision must be 1-4 bytes");
            }

            float result = 0;
            for (int byteIndex = 0; byteIndex < precision; byteIndex++)
            {
                byte byteData = data[byteIndex];
                for (int bitIndex = 0; bitIndex < 8; bitIndex++)
                {
                    int bitPrecision = (8 * byteIndex) + bitIndex;
                    float bitValue = (float)(1 / Math.Pow(2, bitPrecision));
                    if (bitPrecision == 0)
                    {
                        bitValue = -1;
                    }

                    byte value = (byte)((byteData >> (7 - bitIndex) & 1) & 0xff);
                    result += bitValue * value;
                }
            }

            return result;
        }

        /// <summary>
        /// Inverts FloatFromFractionalData, building bits left-aligned in a 32-bit value so only
        /// its top precision bytes are emitted. A negative value sets the sign bit and adds 1.
        /// Lower bits are then set greedily while the remainder covers their weight, truncating the
        /// rest. For example, -0.25 sets the sign, leaves 0.75, sets 0.5 and 0.25, and gives E0 00.
        /// </summary>
        private byte[] FractionalDataFromFloat(float value, int precision)
        {
            if (value < -1 || value > 1)
            {
                throw new ArgumentOutOfRangeException(nameof(value), "value must be within [-1..1]");
            }

            if (precision < 1 || precision > 4)
            {
                throw new ArgumentOutOfRangeException(nameof(precision), "Precision must be 1-4 bytes");
            }

            long val = 0;
            float cur = value;
            for (int byteIndex = 0; byteIndex < precision; byteIndex++)
            {
                for (int bitIndex = 0; bitIndex < 8; bitIndex++)
                {
                    int bitPrecision = (8 * byteIndex) + bitIndex;
                    if (bitPrecision == 0 && cur < 0f)
                    {
                        val = val | 0x80000000;
                        cur++;
                        continue;
                    }

                    float bitValue = (float)(1 / Math.Pow(2, bitPrecision));
                    if (cur >= bitValue)
                    {
                        // The unsigned shift moves int.MinValue's single top bit down to this
                        // bit's position.
                        val |= (uint)(int.MinValue >>> bitPrecision);
                        cur -= bitValue;
                    }
                }
            }

            var data = new byte[precision];
            for (int i = 0; i < precision; i++)
            {
                data[i] = (byte)(0xff & (val >> ((3 - i) * 8)));
            }

            return data;
        }

        private bool IsCloseToConfiguration(ToneTouchConfiguration configuration)
        {
            bool xIsClose = configuration.X >= this.X - 0.002f && configuration.X <= this.X + 0.002f;
            bool yIsClose = configuration.Y >= this.Y - 0.002f && configuration.Y <= this.Y + 0.002f;
            bool zIsClose = configuration.Z >= this.Z - 0.002f && configuration.Z <= this.Z + 0.002f;

            return xIsClose && yIsClose && zIsClose;
        }

        /// <summary>
        /// Clamps q to [-1, 1] before the cubic, so inputs beyond the pad get the edge's gain. q =
        /// 0 gives about -0.0019 and q = 1 about 0.9965.
        /// </summary>
        private float EvaluateGainFunction(float q)
        {
            if (q < -1f)
            {
                q = -1f;
            }

            if (q > 1.0f)
            {
                q = 1f;
            }

            return (float)(0.03782749 * q * q * q + 0.49848716 * q * q + 0.46209961 * q + (-0.00193403));
        }

        /// <summary>
        /// Returns (t - 1) / (t + 1) with t = pi * f / sampleRate. For example, f = 250 at 48000
        /// gives t = 0.01636 and about -0.968.
        /// </summary>
        private float EvaluateKWithF(float f, float sampleRate)
        {
            return (float)(((Math.PI * f) / sampleRate - 1) / ((Math.PI * f) / sampleRate + 1));
        }
    }
}
