/*
 * Describes one speaker output by its id, friendly name, product type and output kind, built
 * either from an OutputSpeaker or from explicit values. Sorting orders speakers by Output first
 * and Id second, while equality and hashing look at Id alone.
 */
using OneApp.Core.Models.Product.Output;
using System;
using System.Collections.Generic;

namespace OneApp.Core.Models.ConnectedSpeakers
{
    public class ConnectedSpeaker : IComparable<ConnectedSpeaker>, IEqualityComparer<ConnectedSpeaker>
    {
        public ConnectedSpeaker(OutputSpeaker outputSpeaker)
        {
            Id = outputSpeaker.Id;
            FriendlyName = outputSpeaker.FriendlyName;
            ProductType = outputSpeaker.Type;
            ProductTypeId = outputSpeaker.TypeId;
            Output = outputSpeaker.OutputType;
        }

        /// <summary>
        /// ProductTypeId is set to an empty string on this path, so it is not null here; neither
        /// constructor sets SerialNumber.
        /// </summary>
        public ConnectedSpeaker(string friendlyName, string id, string productType, OutputType outputType)
        {
            Id = id;
            FriendlyName = friendlyName;
            ProductType = productType;
            Output = outputType;
            ProductTypeId = string.Empty;
        }

        public string FriendlyName { get; }
        public string Id { get; set; }
        public string ProductTypeId { get; }
        public string ProductType { get; }
        public string SerialNumber { get; set; }
        public OutputType Output { get; }

        /// <summary>
        /// Two speakers with the same Id count as equal even when their names or outputs differ,
        /// which matches GetHashCode below.
        /// </summary>
        public bool Equals(ConnectedSpeaker x, ConnectedSpeaker y) => x.Id.Equals(y.Id);

        /// <summary>
        /// A null Id hashes to 0.
        /// </summary>
        public int GetHashCode(ConnectedSpeaker obj) => obj.Id?.GetHashCode() ?? 0;

        /// <summary>
        /// Orders by the Output enum value, then by Id ordinally; with equal Output, Ids "A" and
        /// "b" sort "A" first because 'A' (65) is below 'b' (98).
        /// </summary>
        public int CompareTo(ConnectedSpeaker other)
        {
            int result = Output.CompareTo(other.Output);

            if (result == 0)
            {
                result = string.Compare(Id, other.Id, StringComparison.Ordinal);
            }

            return result;
        }
    }
}
