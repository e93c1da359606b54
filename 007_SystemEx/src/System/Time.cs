/*
 * Provides three groups of runtime helpers: a disposable timer that reports how long an operation
 * took, helpers that name the calling method or dig out the innermost exception, and queries that
 * read the current UTC time from a network time server. Each time query is given a server name, a
 * timeout in milliseconds and a ManualResetEvent. Its ThreadPoolCallback has the WaitCallback
 * signature: it calls the subclass's GetTime, stores the answer in DateTimeResult and then sets
 * the event, so a caller waits on the event before reading the result. NoDate (DateTime.MinValue)
 * stands for "no answer" throughout, and every failure inside GetTime is caught and turned into
 * NoDate.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;

namespace System
{
    /// <summary>
    /// Times a block of work between construction and Dispose, so it fits a using statement; for
    /// example, an operation named "Load" reports "Load..." at the start and "Load took 1.5
    /// seconds" at the end.
    /// </summary>
    public class DurationMonitor : IDisposable
    {
        private Action<string> _action;
        private String _operation;
        private DateTime _start;
        public DurationMonitor(String operation, Action<string> action)
        {
            _operation = operation;
            _action = action;
            _start = DateTime.Now;
            // The start message is sent at once, before any timed work runs; a null action throws
            // here.
            _action.Invoke(_operation + "...");
        }
        public void Dispose()
        {
            // Measured with the wall clock, so a change to the system clock while the block runs
            // also changes the reported duration.
            var time = DateTime.Now - _start;
            _action.Invoke(string.Format("{0} took {1} seconds", _operation, time.TotalSeconds));
        }
    }
    public static class ExceptionEx
    {
        /// <summary>
        /// Frame 0 is this method itself, so frame 1 is the method that called it; the result is
        /// that caller's name.
        /// </summary>
        public static string __Function()
        {
            return new StackTrace().GetFrame(1).GetMethod().Name;
        }
        public static string FunctionFailedError
        {
            get
            {
                // Same frame-1 lookup as __Function, so the text names the method that read this
                // property, followed by " failed!".
                return new StackTrace().GetFrame(1).GetMethod().Name + " failed!";
            }
        }
        /// <summary>
        /// Follows InnerException links until one has none and returns that last exception; if e
        /// has no inner exception, e itself is returned. e must not be null.
        /// </summary>
        public static Exception InnerMostException(this Exception e)
        {
            Exception inner = e;
            while (inner.InnerException != null)
                inner = inner.InnerException;
            return inner;
        }
        public static string InnerMostMessage(this Exception e)
        {
            return InnerMostException(e).Message;
        }
    }
    public interface ITimeServerQuery
    {
    }
    internal abstract class TimeServerQuery : ITimeServerQuery
    {
        /// <summary>
        /// Sentinel for a failed or missing answer; DateTimeResult holds it until a query succeeds.
        /// </summary>
        public static readonly DateTime NoDate = DateTime.MinValue;

        protected TimeServerQuery(String timeServer, int timeout, ManualResetEvent doneEvent)
        {
            DoneEvent = doneEvent;
            Timeout = timeout;
            TimeServer = timeServer;
            // Starts as NoDate so a reader sees "no answer" until ThreadPoolCallback has stored a
            // result.
            this.DateTimeResult = NoDate;
        }

        public String TimeServer { get; private set; }
        public int Timeout { get; private set; }
        public ManualResetEvent DoneEvent { get; private set; }
        public DateTime DateTimeResult { get; private set; }

        public void ThreadPoolCallback(Object threadContext)
        {
            // GetTime does the blocking network exchange on the calling thread; the subclasses
            // catch their own exceptions and return NoDate.
            DateTimeResult = GetTime();

            // After a failure the thread sleeps for twice the timeout before it signals, so a
            // failed query sets its event later than the failure itself.
            if (DateTimeResult == NoDate) Thread.Sleep(Timeout * 2);

            // Setting the event comes last, so DateTimeResult is already written when a waiting
            // thread wakes.
            DoneEvent.Set();
        }
        protected abstract DateTime GetTime();
    }
    internal class NistTimeServerQuery : TimeServerQuery
    {
        public NistTimeServerQuery(string timeServer, int timeout, ManualResetEvent doneEvent)
            : base(timeServer, timeout, doneEvent)
        {
        }
        /// <summary>
        /// Connects over TCP to port 13, reads until the server closes the stream and splits the
        /// reply on spaces. Field 1 holds the date as year-month-day and field 2 holds the time as
        /// hours:minutes:seconds.
        /// </summary>
        protected override DateTime GetTime()
        {
            try
            {
                TcpClient client = new TcpClient(TimeServer, 13);
                client.ReceiveTimeout = Timeout;
                client.SendTimeout = Timeout;
                string timeSourceString;
                using (StreamReader sr = new StreamReader(client.GetStream()))
                    timeSourceString = sr.ReadToEnd();

                // A reply that is empty, has fewer than six fields or whose sixth field is not "0"
                // gives NoDate.
                if (string.IsNullOrEmpty(timeSourceString)) return NoDate;

                string[] parts = timeSourceString.Split(' ');
                if (parts.Length < 6) return NoDate;
                if (parts[5] != "0") return NoDate;

                string[] dateParts = parts[1].Split('-');
                string[] timeParts = parts[2].Split(':');

                // assuming UTC time here,
                // NIST reports Universal time - also known as Greenwich Mean time (GMT) or Zulu Time,
                // see http://www.microsoft.com/technet/scriptcenter/resources/qanda/sept05/hey0909.mspx
                return new DateTime(Convert.ToInt32(dateParts[0]) + 2000, Convert.ToInt32(dateParts[1]), Convert.ToInt32(dateParts[2]),
                                    Convert.ToInt32(timeParts[0]), Convert.ToInt32(timeParts[1]), Convert.ToInt32(timeParts[2]));
            }
            catch (Exception)
            {
                // Connection errors, timeouts and number-format or date-range errors all end here.
                return NoDate;
            }
        }
    }
    internal class NtpTimeServerQuery : TimeServerQuery
    {
        public NtpTimeServerQuery(string timeServer, int timeout, ManualResetEvent doneEvent)
            : base(timeServer, timeout, doneEvent)
        {
        }
        /// <summary>
        /// Sends one 48-byte client request by UDP to port 123 and reads the 48-byte reply. The
        /// server's transmit timestamp sits at byte offset 40: four bytes of whole seconds since
        /// 1900-01-01 and four bytes of binary fraction, both big-endian.
        /// </summary>
        protected override DateTime GetTime()
        {
            try
            {
                byte[] ntpData = new byte[48]; // RFC 2030
                ntpData[0] = 0x1B; // LI = 0 (no warning), VN = 3 (IPv4 only), Mode = 3 (Client Mode)

                // Uses only the first address DNS returns; the socket is IPv4, so an IPv6 first
                // address fails here and ends in the catch.
                IPAddress[] addresses = Dns.GetHostEntry(TimeServer).AddressList;
                IPEndPoint ipEndPoint = new IPEndPoint(addresses[0], 123);
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // Bounds only the wait in Receive, in milliseconds; a server that never answers
                // throws a SocketException, which turns into NoDate.
                socket.ReceiveTimeout = Timeout;

                socket.Connect(ipEndPoint);
                socket.Send(ntpData);
                // The reply overwrites the request buffer in place.
                socket.Receive(ntpData);
                socket.Close();

                const byte serverReplyTime = 40;
                ulong intPart = BitConverter.ToUInt32(ntpData, serverReplyTime);
                ulong fractPart = BitConverter.ToUInt32(ntpData, serverReplyTime + 4);

                intPart = SwapEndianness(intPart);
                fractPart = SwapEndianness(fractPart);

                // Whole seconds become milliseconds and the fraction is scaled by 1000 / 2^32; for
                // example, fractPart 0x80000000 adds 500 ms.
                var milliseconds = (intPart * 1000) + (fractPart * 1000) / 0x100000000L;

                //**UTC** time
                var networkDateTime = (new DateTime(1900, 1, 1)).AddMilliseconds((long)milliseconds);

                return networkDateTime;
            }
            catch (Exception ex)
            {
                // Every failure is written to the trace output together with the server name and
                // the exception message.
                Diagnostics.Trace.WriteLine("Delete this obsolete time server: " + TimeServer);
                Diagnostics.Trace.WriteLine(ex.Message);
                return NoDate;
            }
        }
        // endianness is byte order, see real world example of "endianness" here http://www.pcmag.com/encyclopedia_term/0,2542,t=endianness&i=42211,00.asp
        // in this case to convert from network byte order to windows (== intel == little endian == LSB == least significant byte first) byte order
        // see http://en.wikipedia.org/wiki/Network_byte_order
        private static uint SwapEndianness(ulong x)
        {
            // Reverses the four low bytes, so 0x11223344 becomes 0x44332211; any bits above the
            // low 32 are dropped by the masks.
            return (uint)(((x & 0x000000ff) << 24) +
                           ((x & 0x0000ff00) << 8) +
                           ((x & 0x00ff0000) >> 8) +
                           ((x & 0xff000000) >> 24));
        }
    }
}
