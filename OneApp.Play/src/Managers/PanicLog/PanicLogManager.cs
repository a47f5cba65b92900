using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Play.Api.PanicLogs;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Logging;

namespace OneApp.Play.Managers.PanicLog
{
    /// <summary>
    /// Manages reading and reset of panic logs from firmware.
    /// </summary>
    public class PanicLogManager : PortableAudioProductManagerBase
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PanicLogManager));
        private readonly ProductInfo _productInfo;

        public PanicLogManager(ProductInfo productInfo)
        {
            _productInfo = productInfo;
        }

        private PlayPortableAudioProduct PlayProduct => PortableProduct as PlayPortableAudioProduct;

        /// <summary>
        /// Reads the panic logs from the product, if there are any.
        /// </summary>
        public async Task<List<byte>> ReadLogsAsync(CancellationToken token = default)
        {
            // Check panic log support
            if (PlayProduct?.PanicLogsProperty == null)
            {
                return new List<byte>();
            }

            _logger.Debug(() => "Start reading panic dumps");
            var firstReadResult = await ReadPanicLogsAsync(token);

            // Stop if the first read failed
            if (!firstReadResult.IsSuccess)
            {
                return new List<byte>();
            }

            // First two bytes represent the length of the panic dump
            List<byte> panicLogsData = firstReadResult.Value;
            // The length is little- or big-endian according to BitConverter.IsLittleEndian on the
            // device running the app.
            ushort dumpLength = BitConverter.ToUInt16(panicLogsData.Take(2).ToArray(), 0);

            _logger.Debug(() => $"Panic dump size: {dumpLength}");

            // A zero length means the firmware has no dump, so no chunk reads are made.
            if (dumpLength == 0)
            {
                return new List<byte>();
            }

            // Only the length prefix is dropped; the rest of the first packet is the start of the
            // dump.
            panicLogsData = panicLogsData.Skip(2).ToList();

            // Calculate number of reads needed (each read is up to MTU size)
            int numberOfReadsRequired = (int)Math.Ceiling(dumpLength / (double)PlayProduct.MtuSize) - 1;
            _logger.Debug(() => $"Reads to perform: {numberOfReadsRequired}");

            // Read additional chunks
            await ReadLogsDataAsync(panicLogsData, numberOfReadsRequired, token);

            // The result can be shorter than dumpLength when reads fail or end early; it is not
            // checked against the length.
            return panicLogsData;
        }

        /// <summary>
        /// Resets panic log transmission for a specific product, allowing it to push new dumps.
        /// CAUTION: Don't use this method unless neccesarry. Resetting the service could possible make the system get stuck in an continous loop.
        /// </summary>
        public async Task ResetLogsAsync()
        {
            if (PlayProduct != null && PlayProduct.PanicLogsProperty != null)
            {
                _logger.Debug(() => "Resetting panic dump transmission");
                var result = await PlayProduct.PanicLogsProperty.WriteAsync(0x01, CancellationToken.None, false, null, 0, true, true);

                if (result)
                {
                    _logger.Debug(() => $"Panic dump transmission successufully resetted");
                }
                else
                {
                    _logger.Debug(() => $"Panic dump transmission resetting failed");
                }
            }
        }

        protected override Task InitAsync()
        {
            return Task.FromResult(true);
        }

        private async Task ReadLogsDataAsync(List<byte> panicLogsData, int reads, CancellationToken token)
        {
            // The loop always runs exactly reads times unless a terminator arrives, so a failed
            // read reduces the data instead of being retried.
            for (var i = 0; i < reads; i++)
            {
                var result = await ReadPanicLogsAsync(token);

                // Failed reads are skipped
                if (result.IsSuccess)
                {
                    List<byte> value = result.Value;

                    // Stop if we receive an empty response (0x00 0x00)
                    if (value.Count == 2 && value[0] == 0x00 && value[1] == 0x00)
                    {
                        break;
                    }

                    panicLogsData.AddRange(value);
                }
            }
        }

        private async Task<ResultBlockWithException<List<byte>>> ReadPanicLogsAsync(CancellationToken token)
        {
            var panicLogsProperty = PlayProduct?.PanicLogsProperty;
            if (panicLogsProperty != null)
            {
                _logger.Debug(() => "Start reading panic dumps");
                return await (await panicLogsProperty.ReadValueAsync(token)).ValueTask;
            }
            // Stands in for a failed read so callers can test IsSuccess without a null check.
            return new ResultBlockWithException<List<byte>>(false, new List<byte>());
        }
    }    
}
