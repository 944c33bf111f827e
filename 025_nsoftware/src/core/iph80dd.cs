/*
 * Stands in for a socket by replaying a recorded list of records: kind 1 supplies data to receives
 * and kind 2 absorbs sends. Separate read and write cursors walk the same list, each skipping
 * records of the other kind. Neither cursor moves past a record of the other kind that is still
 * owed before it, which keeps the recorded order. Receives that cannot progress are queued, and
 * later sends and fills try to complete one queued receive through its callback. Connect, poll and
 * socket options complete at once or do nothing.
 */
using nsoftware.core.j2cs;
using nsoftware.IPWorksSSH;
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using System.Security.Cryptography;
using List = System.Collections.ArrayList;

namespace nsoftware.core
{
    internal class iph80dd : iph80ca
    {
        private bool modeFlag;
        private bool connected;

        /// <summary>
        /// Each record carries its kind in field a (1 or 2 here) and its bytes in b.
        /// </summary>
        private List records;

        /// <summary>
        /// Moves readIndex to the next kind-1 record and resets readOffset. When none remains, it
        /// returns null and leaves readIndex at the last index.
        /// </summary>
        private iph80b3 NextReadRecord()
        {
            while (true)
            {
                if (readIndex + 1 == records.Count) return null;
                iph80b3 record = (iph80b3)records[readIndex = readIndex + 1];
                if (record.a == 1)
                {
                    readOffset = 0;
                    return record;
                }
            }
        }

        private int readOffset;

        private iph80b3 NextWriteRecord()
        {
            while (true)
            {
                if (writeIndex + 1 == records.Count) return null;
                iph80b3 record = (iph80b3)records[writeIndex = writeIndex + 1];
                if (record.a == 2)
                {
                    writeOffset = 0;
                    return record;
                }
            }
        }

        private int writeOffset;

        private bool WritePending()
        {
            // A partly written write record behind the read cursor means output is still owed.
            if (writeIndex < readIndex && writeOffset < ((iph80b3)records[writeIndex]).b.Length) return true;
            for (int index = writeIndex + 1; index < readIndex; ++index)
                if (((iph80b3)records[index]).a == 2) return true;
            return false;
        }

        private bool blocking = true;

        /// <summary>
        /// True when a read record before the write cursor still has unread bytes, which makes a
        /// send stop.
        /// </summary>
        private bool ReadPending()
        {
            if (readIndex < writeIndex && readOffset < ((iph80b3)records[readIndex]).b.Length) return true;
            for (int index = readIndex + 1; index < writeIndex; ++index)
                if (((iph80b3)records[index]).a == 1) return true;
            return false;
        }

        private int readIndex = -1;
        private int writeIndex = -1;
        private Queue pendingReads = new Queue(1);

        /// <summary>
        /// Copies from the read cursor into request, from d up to e, moving on to later read
        /// records. It stops when the request is full, the reads run out, or a write is owed before
        /// the read cursor. Returns true if any bytes were copied or the reads are exhausted;
        /// exhaustion with nothing copied gives a zero-byte result.
        /// </summary>
        private bool FillRead(iph80at request)
        {
            iph80b3 record = (iph80b3)records[readIndex];
            while (true)
            {
                if (readOffset == record.b.Length)
                {
                    record = NextReadRecord();
                    if (record == null) break;
                }
                // Example: with records R5, W3, R4 and a 10-byte receive, 5 bytes are copied, the
                // cursor moves to R4, and the owed W3 ends the loop, so the receive gets 5. A
                // following 3-byte send consumes W3 and returns 3.
                if (WritePending()) break;

                int count = Math.Min(request.e - request.d, record.b.Length - readOffset);
                Array.Copy(record.b, readOffset, request.b, request.d, count);
                readOffset += count;
                request.d += count;
                if (request.d == request.e) break;
            }
            // A queued read is filled when data it could receive is actually pending, and completed
            // when that fill lets it complete; otherwise it goes back on the queue.
            if (pendingReads.Count != 0)
            {
                if (ReadPending())
                {
                    iph80at pending = (iph80at)pendingReads.Dequeue();
                    if (FillRead(pending))
                    {
                        ((iph80ad)pending).c = true;
                        pending.a(pending);
                    }
                    else
                    {
                        pendingReads.Enqueue(pending);
                    }
                }
            }
            return (record == null) || (request.d != request.c);
        }

        internal iph80dd(iph80a7 recording, bool flag) : base(null)
        {
            records = recording.a();
            modeFlag = flag;
            // Both cursors start at -1, so these calls place each one on the first record of its
            // kind.
            NextReadRecord();
            NextWriteRecord();
        }

        public override void a7(EndPoint endPoint)
        {
        }

        /// <summary>
        /// Connect completes synchronously: both result flags are set and the callback runs before
        /// bn returns.
        /// </summary>
        public override IAsyncResult bn(EndPoint endPoint, AsyncCallback callback, object state)
        {
            iph80at result = new iph80at(state);
            ((iph80ad)result).b = ((iph80ad)result).c = true;
            connected = true;
            callback(result);
            return result;
        }

        public override void a8(IAsyncResult result)
        {
        }

        public override bool a9()
        {
            return connected;
        }

        public override IAsyncResult ba(byte[] buffer, int offset, int size, SocketFlags socketFlags, AsyncCallback callback, object state)
        {
            iph80at request = new iph80at(callback, state, buffer, offset, size);
            // A receive that can be filled at once sets both flags and calls back before
            // returning. Otherwise it waits in pendingReads, and when completed later only c is
            // set.
            if (FillRead(request))
            {
                ((iph80ad)request).b = ((iph80ad)request).c = true;
                callback(request);
            }
            else
            {
                pendingReads.Enqueue(request);
            }
            return request;
        }

        public override int bb(IAsyncResult result)
        {
            iph80at request = (iph80at)result;
            // The bytes received are d minus the starting position c; 0 means the recording had no
            // more reads.
            return request.d - request.c;
        }

        /// <summary>
        /// Sent data is never compared or stored; only writeOffset advances over the current write
        /// record.
        /// </summary>
        public override int bc(byte[] buffer, int offset, int size, SocketFlags socketFlags)
        {
            int start = offset;
            int end = offset + size;
            iph80b3 record = (iph80b3)records[writeIndex];
            for (; ; )
            {
                if (writeOffset == record.b.Length)
                {
                    record = NextWriteRecord();
                    if (record == null)
                    {
                        // Once no write records remain, the whole size is reported as sent.
                        offset = start + size;
                        break;
                    }
                }
                // A read owed before this record stops the send early, so the result may be less
                // than size, even 0.
                if (ReadPending()) break;

                int count = System.Math.Min(end - offset, record.b.Length - writeOffset);
                writeOffset += count;
                offset += count;
                if (offset == end) break;
            }
            // A send can unblock a queued receive, so one queued request is tried and put back on
            // the queue if it is still unfilled.
            if (pendingReads.Count != 0)
            {
                iph80at pending = (iph80at)pendingReads.Dequeue();
                if (FillRead(pending))
                {
                    ((iph80ad)pending).c = true;
                    pending.a(pending);
                }
                else
                {
                     pendingReads.Enqueue(pending);
                }
            }
            return offset - start;
        }

        public override bool bd()
        {
            return blocking;
        }

        public override void be(bool value)
        {
            blocking = value;
        }

        public override object bf(SocketOptionLevel optionLevel, SocketOptionName optionName)
        {
            return null;
        }

        public override EndPoint bg()
        {
            return null;
        }

        public override bool bh(int microSeconds, SelectMode selectMode)
        {
            // Polling reports ready in every mode.
            return true;
        }

        public override void bi(SocketOptionLevel optionLevel, SocketOptionName optionName, int value)
        {
        }

        public override void bj(SocketOptionLevel optionLevel, SocketOptionName optionName, object value)
        {
        }

        public override void bk()
        {
            // Close and shutdown only clear the flag that a9 returns.
            connected = false;
        }

        public override void bl(SocketShutdown how)
        {
            connected = false;
        }
    }
}
