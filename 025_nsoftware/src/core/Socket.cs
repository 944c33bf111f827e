/*
 * Wraps a System.Net.Sockets.Socket so subclasses can intercept its calls, and can emulate
 * asynchronous connect and receive. With emulation on, a Begin method starts a background thread
 * that makes the blocking call and then invokes the callback. The matching End method clears the
 * pending flag and rethrows any error the thread captured. Wrappers built from another wrapper
 * share its socket and close state. Once Close or Shutdown has succeeded through any of them,
 * later calls skip the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace nsoftware.core
{
    /// <summary>
    /// Shared between a wrapper and every wrapper copied from it, and used as the lock object for
    /// Close and Shutdown.
    /// </summary>
    internal class SocketCloseState
    {
        internal bool closed = false;
        internal bool shutDown = false;

        public SocketCloseState()
        {
        }
    }

    internal class SocketWrapper
    {
        /// <summary>
        /// True by default: a wrapper made from a bare Socket emulates asynchronous calls unless
        /// the two-argument constructor says otherwise.
        /// </summary>
        private bool emulateAsync = true;
        public Socket socket = null;
        /// <summary>
        /// Only one emulated connect and one emulated receive may be outstanding; a second Begin
        /// call before its End call throws.
        /// </summary>
        private bool connectPending = false;
        private bool receivePending = false;
        private bool spareFlag = false;
        protected  SocketCloseState closeState = null;

        public SocketWrapper(Object source)
        {
            // Copying from another wrapper shares that wrapper's socket and close state rather
            // than creating new ones. Any other source must be a Socket, or the cast throws.
            if ((source is SocketWrapper))
            {
                this.socket = ((SocketWrapper)source).socket;
                this.closeState = ((SocketWrapper)source).closeState;
                this.emulateAsync = ((SocketWrapper)source).emulateAsync;
            }
            else
            {
                this.socket = (Socket)source;
                this.closeState = new SocketCloseState();
            }
        }

        public SocketWrapper(Object source, bool emulateAsync) : this(source)
        {
            // Runs after the copying constructor, so it overrides any flag copied from the source
            // wrapper.
            this.emulateAsync = emulateAsync;
        }


        public virtual IAsyncResult BeginConnect(EndPoint remoteEndPoint, AsyncCallback callback, Object state)
        {
            if (!this.emulateAsync)
            {
                return (IAsyncResult)this.socket.BeginConnect(remoteEndPoint, callback, state);
            }
            if (this.connectPending) throw new Exception("An unknown error was thrown.");
            this.connectPending = true;
            ConnectAsyncResult result = new ConnectAsyncResult(state);
            // The worker runs the blocking Connect and then the callback on this background
            // thread, so the callback never runs on the caller's thread. IsBackground lets the
            // process exit while the thread is still blocked.
            Thread worker = new Thread(new ConnectWorker(this.socket, remoteEndPoint, callback, result).Run);
            worker.IsBackground = true;
            worker.Start();
            return (IAsyncResult)result;
        }

        public virtual IAsyncResult BeginReceive(byte[] buffer, int offset, int size, SocketFlags flags, AsyncCallback callback, Object state)
        {
            if (!this.emulateAsync)
            {
                return (IAsyncResult)this.socket.BeginReceive(buffer, offset, size, flags, callback, state);
            }
            if (this.receivePending) throw new Exception("An unknown error was thrown.");
            this.receivePending = true;
            ReceiveAsyncResult result = new ReceiveAsyncResult(state);
            Thread worker = new Thread(new ReceiveWorker(this.socket, buffer, offset, size, flags, callback, result).Run);
            worker.IsBackground = true;
            worker.Start();
            return (IAsyncResult)result;
        }

        public virtual void Bind(EndPoint localEndPoint)
        {
            this.socket.Bind(localEndPoint);
        }

        public virtual bool GetBlocking()
        {
            return this.socket.Blocking;
        }

        public virtual void SetBlocking(bool blocking)
        {
            // With emulation on, the socket stays blocking whatever is asked: SetBlocking(false)
            // sets Blocking to true, because the worker threads make blocking calls on it. Without
            // emulation, the value passes through unchanged.
            this.socket.Blocking = blocking ? blocking : this.emulateAsync;
        }

        public virtual void Close()
        {
            lock (this.closeState)
            {
                // closed is set only after CloseSocket returns, so a close that throws can be
                // attempted again.
                if (!this.closeState.closed)
                {
                    this.CloseSocket();
                }
                this.closeState.closed = true;
            }
        }

        /// <summary>
        /// Protected and virtual, so subclasses can change how the socket is closed while keeping
        /// the once-only guard in Close.
        /// </summary>
        protected virtual void CloseSocket()
        {
            this.socket.Close();
        }

        public virtual bool IsConnected()
        {
            return this.socket.Connected;
        }

        public virtual Object GetSocketOption(SocketOptionLevel level, SocketOptionName name)
        {
            return (Object)this.socket.GetSocketOption(level, name);
        }

        public virtual EndPoint GetLocalEndPoint()
        {
            return this.socket.LocalEndPoint;
        }

        public virtual bool Poll(int microSeconds, SelectMode mode)
        {
            return this.socket.Poll(microSeconds, mode);
        }

        public virtual int Send(byte[] buffer, int offset, int size, SocketFlags flags)
        {
            return this.socket.Send(buffer, offset, size, flags);
        }

        public virtual void SetSocketOption(SocketOptionLevel level, SocketOptionName name, int value)
        {
            this.socket.SetSocketOption(level, name, value);
        }

        public virtual void SetSocketOption(SocketOptionLevel level, SocketOptionName name, Object value)
        {
            this.socket.SetSocketOption(level, name, value);
        }

        public virtual void EndConnect(IAsyncResult asyncResult)
        {
            if (!this.emulateAsync)
            {
                this.socket.EndConnect(asyncResult);
            }
            else
            {
                // Cleared before the error check, so a failed connect still allows a new
                // BeginConnect.
                this.connectPending = false;
                // The cast requires the result returned by the emulated BeginConnect; passing a
                // native result here throws InvalidCastException.
                Exception error = ((ConnectAsyncResult)asyncResult).error;
                if (error != null)
                {
                    throw error;
                }
            }
        }

        public virtual int EndReceive(IAsyncResult asyncResult)
        {
            if (!this.emulateAsync)
            {
                return this.socket.EndReceive(asyncResult);
            }
            this.receivePending = false;
            Exception error = ((ReceiveAsyncResult)asyncResult).error;
            if (error != null)
            {
                throw error;
            }
            // As with Socket.Receive, zero means the peer closed the connection.
            return ((ReceiveAsyncResult)asyncResult).bytesReceived;
        }

        public virtual void Shutdown(SocketShutdown how)
        {
            lock (this.closeState)
            {
                if (!this.closeState.shutDown)
                {
                    this.ShutdownSocket(how);
                }
                this.closeState.shutDown = true;
            }
        }

        protected virtual void ShutdownSocket(SocketShutdown how)
        {
            this.socket.Shutdown(how);
        }
    }
}
