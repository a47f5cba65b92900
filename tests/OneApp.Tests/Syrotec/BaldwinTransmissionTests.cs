using OneApp.Syrotec.Ble.Protocol;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Xunit;

namespace OneApp.Tests.Syrotec;

public class BaldwinTransmissionTests
{
    /// <summary>
    /// A control characteristic that collects the frames written to it and hands each whole request
    /// to a device function, whose reply is passed to the transmission as the notification path does.
    /// </summary>
    private sealed class FakeControlCharacteristic(Func<hostToBaldwinMsg, baldwinToHostMsg?> device, int failAtWrite = -1) : ICharacteristic
    {
        private readonly ReceivedProtocolFrameSink _sink = new();
        private int _writes;

        public IBaldwinTransmission? Transmission { get; set; }
        public List<byte[]> Frames { get; } = [];

        public event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated { add { } remove { } }
        public Guid Id => Guid.Empty;
        public CharacteristicPropertyType Properties => default;
        public CharacteristicWriteType WriteType { get; set; }
        public bool CanRead => false;
        public bool CanWrite => true;
        public bool CanUpdate => true;
        public byte[] Value => [];
        public IService Service => null!;
        public Task<(byte[] data, int resultCode)> ReadAsync(CancellationToken cancellationToken = default) => throw new NotSupportedException();
        public Task StartUpdatesAsync(CancellationToken cancellationToken = default) => Task.CompletedTask;
        public Task StopUpdatesAsync(CancellationToken cancellationToken = default) => Task.CompletedTask;
        public Task<IDescriptor> GetDescriptorAsync(Guid id, CancellationToken cancellationToken = default) => throw new NotSupportedException();

        public Task<int> WriteAsync(byte[] data, CancellationToken cancellationToken = default)
        {
            if (_writes++ == failAtWrite)
            {
                return Task.FromResult(133);
            }

            Frames.Add(data);
            _sink.AcceptFrame(ProtocolFraming.ParseIncomingProtocolFrame(data));
            if (_sink.IsComplete)
            {
                var request = BaldwinProtocolSerializer.GetHostToBaldwinMessage(_sink.ReceivedPayload);
                _sink.Reset();
                if (device(request) is { } reply)
                {
                    Transmission!.HandleResponse(reply);
                }
            }

            return Task.FromResult(0);
        }
    }

    private static (BaldwinTransmission<volumeGetRspt> Transmission, FakeControlCharacteristic Characteristic) Create(Func<hostToBaldwinMsg, baldwinToHostMsg?> device, int failAtWrite = -1)
    {
        var characteristic = new FakeControlCharacteristic(device, failAtWrite);
        var transmission = new BaldwinTransmission<volumeGetRspt>(characteristic, 8, msg => msg.volumeGetReq = new volumeGetReqt(), msg => msg.volumeGetRsp, _ => { }, 7u);
        characteristic.Transmission = transmission;
        return (transmission, characteristic);
    }

    private static Task<BaldwinResponse<volumeGetRspt>> SendAsync(BaldwinTransmission<volumeGetRspt> transmission, TimeSpan? wait = null)
        => transmission.PerformTransmissionAsync(CancellationToken.None, CancellationToken.None, _ => { }, false, wait ?? TimeSpan.FromSeconds(2));

    [Fact]
    public async Task RequestIsFramedByMtuWithKeyAndTheDevicesReplyIsReturned()
    {
        hostToBaldwinMsg? seen = null;
        var (transmission, characteristic) = Create(request =>
        {
            seen = request;
            return new baldwinToHostMsg { volumeGetRsp = new volumeGetRspt { Status = cmdStatust.CmdSuccess, Volume = 12 } };
        });

        var response = await SendAsync(transmission);

        Assert.True(response.IsSuccess);
        Assert.Equal(12u, response.Data.Volume);
        Assert.NotNull(seen?.volumeGetReq);
        Assert.Equal(7u, seen!.Key);
        Assert.All(characteristic.Frames, f => Assert.True(f.Length <= 8));
    }

    [Fact]
    public async Task NoReplyTimesOutAndAFailedWriteOrUnrecognisedCommandIsAWriteFailure()
    {
        var (silent, _) = Create(_ => null);
        Assert.Equal(BaldwinResponseStatus.Timeout, (await SendAsync(silent, TimeSpan.FromMilliseconds(200))).Status);

        var (failing, _) = Create(_ => null, failAtWrite: 0);
        Assert.Equal(BaldwinResponseStatus.FailedToWriteToCharacteristic, (await SendAsync(failing)).Status);

        var (refused, _) = Create(_ => new baldwinToHostMsg { commandNotRecognizedInd = new commandNotRecognizedIndt() });
        Assert.Equal(BaldwinResponseStatus.FailedToWriteToCharacteristic, (await SendAsync(refused)).Status);
    }
}
