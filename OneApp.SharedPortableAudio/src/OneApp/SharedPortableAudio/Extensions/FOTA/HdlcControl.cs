/*
 * Sends queued packages one at a time, each behind a header byte holding a three-bit send number
 * and a three-bit expected-receive number, and holds each until a reply's number moves past it.
 * QueuePackage fills the queue, ProcessSendQueue sends its head when nothing is in flight, and
 * DataReceived releases the package in flight and sends the next. A timer resends the package in
 * flight, and Reset clears all state for a new run.
 */
using System.Linq;
using System.Timers;
using Logger = OneApp.Logging;
using OneApp.Utilities.Exceptions;
using Timer = System.Timers.Timer;

namespace OneApp.SharedPortableAudio.Extensions.FOTA;

public class HdlcControl
{
    private static readonly Logger.ILogger _logger = Logger.LoggerFactory.CreateLogger("HdlcControl");
    private const int MaxTries = 10;
    private int _packageNumber = 0;
    private int _expectedPackageNumber = 0;
    private int _sequensePackageCount = 8;
    private object _sendQueueLock = "SendQueueLock";
    private List<HdlcPackage> _sendQueue = [];
    private int _sentPackages;
    private int _totalPackages;
    private HdlcPackage _sentItem;
    private Timer _resendTimer;

    public HdlcControl()
    {
        _resendTimer = new Timer(500);
        _resendTimer.Elapsed += ResendItem;
    }

    public event EventHandler Completed;
    public event EventHandler PackageSent;
    public event EventHandler<byte[]> PackageToSend;
    public event EventHandler<FotaException> SomethingWentWrong;

    public bool RunTimeoutCheck { get; set; }

    public int TotalPackages => _totalPackages;

    public int SentPackages => _sentPackages;

    public byte[] CreateResetFrame()
    {
        return [0x2F];
    }

    public void Dispose()
    {
        _resendTimer.Elapsed -= ResendItem;
    }

    public void Reset()
    {
        _packageNumber = 0;
        _expectedPackageNumber = 0;
        _sendQueue = [];
        _sentItem = null;
        _resendTimer.Stop();
        RunTimeoutCheck = false;
        _sentPackages = 0;
        _totalPackages = 0;
    }

    public void QueuePackage(byte[] data)
    {
        var send = new byte[data.Length + 1];
        Array.Copy(data, 0, send, 1, data.Length);

        // For example, send number 3 and expected number 2 give (3<<1)&0x0E = 0x06 and (2<<5)&0xE0
        // = 0x40, so the header is 0x46; bit 0 stays zero.
        var packageNumber = (_packageNumber << 1) & 0x0E;
        var expectedPackageNumber = (_expectedPackageNumber << 5) & 0xE0;

        send[0] = (byte)(expectedPackageNumber | packageNumber);
        lock (_sendQueueLock)
        {
            _sendQueue.Add(new HdlcPackage(send, _packageNumber));
        }

        // Numbers wrap modulo 8, so after 7 comes 0.
        _packageNumber = (byte)((_packageNumber + 1) % _sequensePackageCount);
        _totalPackages++;
    }

    public void DataReceived(byte[] data)
    {
        // The reply's top three bits are its number; it advances the expected number only when bit
        // 0 is zero and it matches.
        var packageNumber = (byte)((data[0] >> 5) & 0x7);

        if (((data[0] & 0x1) == 0) && (packageNumber == _expectedPackageNumber))
        {
            _expectedPackageNumber = (byte)((_expectedPackageNumber + 1) % _sequensePackageCount);
        }

        // With package 2 in flight, a reply carrying 3 counts it as sent, while a reply carrying 2
        // leaves it in flight for the timer to resend.
        if (_sentItem?.Sequence != packageNumber)
        {
            _sentItem = null;
            _sentPackages++;
            PackageSent?.Invoke(this, EventArgs.Empty);
        }

        ProcessSendQueue();

        if (_sendQueue.Count == 0 && _sentItem == null)
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool ProcessSendQueue()
    {
        lock (_sendQueueLock)
        {
            if (_sentItem == null && _sendQueue.Count > 0)
            {
                // Restarting the timer makes the 500 ms resend delay count from this send; at most
                // one package is in flight.
                _resendTimer.Stop();
                _resendTimer.Start();
                var item = _sendQueue.First();
                _sentItem = item;
                SendItem(item);
                _sendQueue.RemoveAt(0);
                return true;
            }
        }

        return false;
    }

    private void ResendItem(object sender, ElapsedEventArgs e)
    {
        if (_sentItem != null)
        {
            _logger.Info("Resending package " + (_sentPackages + 1));
            SendItem(_sentItem);
        }
    }

    private void SendItem(HdlcPackage packages)
    {
        packages.SentTime = DateTime.Now;
        // Every send, the first included, counts as a try, so a package goes out at most ten
        // times; the eleventh attempt stops the timer and raises SomethingWentWrong.
        if (packages.SetTries() > MaxTries)
        {
            _resendTimer.Stop();
            SomethingWentWrong?.Invoke(this, new FotaException());
            return;
        }

        PackageToSend?.Invoke(this, packages.Data);
    }
}

public class HdlcPackage(byte[] data, int sequence)
{
    private int _tries;

    public byte[] Data { get; set; } = data;
    public int Sequence { get; set; } = sequence;
    public DateTime? SentTime { get; set; }

    public int Tries => _tries;

    public int SetTries()
    {
        _tries++;
        return _tries;
    }
}
