/*
 * Event argument types for the Sexec component's connection, status, disconnection and error
 * events. Each exposes read-only public properties backed by internal fields that code in the same
 * assembly fills before raising the event. Until set, the integers read 0 and the strings read
 * null.
 */
using System;

namespace nsoftware.IPWorksSSH {

using nsoftware.core;
using nsoftware.core.j2cs;

public class SexecConnectedEventArgs : EventArgs {

  public int StatusCode { get { return _StatusCode; } }
  internal int _StatusCode = 0;

  public String Description { get { return _Description; } }
  internal String _Description = null;
  public SexecConnectedEventArgs() {
  }
}

public class SexecConnectionStatusEventArgs : EventArgs {

  /// <summary>
  /// Text naming the connection stage being reported; null until set.
  /// </summary>
  public String ConnectionEvent { get { return _ConnectionEvent; } }
  internal String _ConnectionEvent = null;

  public int StatusCode { get { return _StatusCode; } }
  internal int _StatusCode = 0;

  public String Description { get { return _Description; } }
  internal String _Description = null;
  public SexecConnectionStatusEventArgs() {
  }
}

public class SexecDisconnectedEventArgs : EventArgs {

  public int StatusCode { get { return _StatusCode; } }
  internal int _StatusCode = 0;

  public String Description { get { return _Description; } }
  internal String _Description = null;
  public SexecDisconnectedEventArgs() {
  }
}

public class SexecErrorEventArgs : EventArgs {

  public int ErrorCode { get { return _ErrorCode; } }
  internal int _ErrorCode = 0;

  public String Description { get { return _Description; } }
  internal String _Description = null;
  public SexecErrorEventArgs() {
  }
}
} // namespace nsoftware.IPWorksSSH
