/*
 * Converts Baldwin protocol messages to and from byte arrays using protobuf-net, with one method
 * pair for each direction of traffic between host and device.
 */
namespace OneApp.Syrotec.Ble.Protocol
{
    using System.IO;
    using ProtoBuf;

    /// <summary>
    /// Serializer for Baldwin protocol messages
    /// </summary>
    internal static class BaldwinProtocolSerializer
    {
        internal static byte[] ConvertToWireFormat(hostToBaldwinMsg payload)
        {
            using var stream = new MemoryStream();
            Serializer.Serialize(stream, payload);
            return stream.ToArray();
        }

        internal static byte[] ConvertToWireFormat(baldwinToHostMsg payload)
        {
            using var stream = new MemoryStream();
            Serializer.Serialize(stream, payload);
            return stream.ToArray();
        }

        internal static baldwinToHostMsg GetBaldwinToHostMessage(byte[] receivedPayload)
        {
            // A null payload gives a null message instead of an exception.
            if (receivedPayload == null)
            {
                return null;
            }

            using var stream = new MemoryStream(receivedPayload);
            return Serializer.Deserialize<baldwinToHostMsg>(stream);
        }

        internal static hostToBaldwinMsg GetHostToBaldwinMessage(byte[] receivedPayload)
        {
            // There is no null check here, so a null array makes the MemoryStream constructor
            // throw.
            using var stream = new MemoryStream(receivedPayload);
            return Serializer.Deserialize<hostToBaldwinMsg>(stream);
        }
    }
}
