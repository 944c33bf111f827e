/*
 * Thin static wrappers over threading, DNS, dictionary and socket calls. The socket helpers return
 * 0 or iph80q.ho instead of failing when the socket or its endpoint is null.
 */
namespace nsoftware.core
{
    using System;
    using System.Collections;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    internal class SystemUtil
    {
        public static void ArrayCopy(byte[] source, int sourceOffset, byte[] destination, int destinationOffset, int length)
        {
            Array.Copy(source, sourceOffset, destination, destinationOffset, length);
        }

        public static Thread CurrentThread()
        {
            return Thread.CurrentThread;
        }

        /// <summary>
        /// Monitor.PulseAll and Monitor.Wait require the caller to hold the lock on target;
        /// otherwise they throw SynchronizationLockException.
        /// </summary>
        public static void NotifyAll(Object target)
        {
            Monitor.PulseAll(target);
        }

        public static void Wait(Object target, int timeout)
        {
            // Returns after timeout milliseconds even without a pulse, and the lock is reacquired
            // before returning.
            Monitor.Wait(target, timeout);
        }

        public static string GetHostName()
        {
            return Dns.GetHostName();
        }

        public static Object Get(IDictionary map, Object key)
        {
            // What a missing key yields depends on the dictionary; a Hashtable gives null.
            return map[key];
        }

        public static void Put(IDictionary map, Object key, Object value)
        {
            map[key] = value;
        }

        public static IEnumerator KeysEnumerator(IDictionary map)
        {
            return map.Keys.GetEnumerator();
        }

        public static int GetLocalPort(Socket socket)
        {
            // The cast assumes an IP endpoint; any other endpoint type throws
            // InvalidCastException.
            if (!(socket == null || socket.LocalEndPoint == null)) return ((IPEndPoint)socket.LocalEndPoint).Port;
            return 0;
        }

        public static string GetRemoteAddress(Socket socket)
        {
            if (!(socket == null || socket.RemoteEndPoint == null)) return ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
            return iph80q.ho;
        }

        public static int GetRemotePort(Socket socket)
        {
            if (!(socket == null || socket.RemoteEndPoint == null)) return ((IPEndPoint)socket.RemoteEndPoint).Port;
            return 0;
        }
    }
}
