/*
 * Holds one status value, set by the one-argument constructor or later through the public setter;
 * the empty constructor leaves the enum's default.
 */
namespace OneApp.SharedPortableAudio.Models.Api
{
    public class BleApiResponse
    {
        public BleApiResponse()
        {
        }

        public BleApiResponse(BleApiResponseStatus status)
        {
            Status = status;
        }

        public BleApiResponseStatus Status { get; set; }
    }
}
