/*
 * Builds and parses binary packets in one byte buffer. A single cursor, position, serves both
 * writing and reading, and length marks the end of the valid data. The Store* methods grow the
 * buffer through EnsureCapacity and advance both position and length. The Fetch* methods check the
 * remaining bytes against length through CheckRead and advance only position. Raw and string
 * values carry a 4-byte length prefix, and integer encoding is done by iph80dj.
 */
using System;
using System.Security.Cryptography;

namespace nsoftware.core
{
  /*
   * This is the base class for binary packets.
   * It can be converted into an array of bytes to be sent over
   * the network.
   */
  internal class iph80d
  {
    protected internal static RandomNumberGenerator random;
    /// <summary>
    /// If creating the generator throws, the exception is swallowed and random stays null.
    /// </summary>
    static iph80d()
    {
      random = null;
      try
      {
        random = RandomNumberGenerator.Create();
      }
      catch (Exception e)
      {
        e.GetBaseException();
      }
    }
    // The buffer where we will compose the packet
    protected internal byte[] buffer = iph80q.b;
    
    /* This is the length of the currently valid data payload.  It must
     * always be less than or equal to the allocated storage.
     */
    protected internal int length = 0;
    /// <summary>
    /// Shared by writing and reading, so a packet that was just built must have position reset
    /// before it is parsed.
    /// </summary>
    protected internal int position = 0;


    // The constructor
    internal iph80d()
    {
    }

    internal iph80d(byte[] bytes, int offset, int length)
    {
      Set(bytes, offset, length);
    }

    internal iph80d(byte[] bytes)
    {
      Set(bytes);
    }


    // Set the packet contents
    public void Set(byte[] bytes)
    {
      // Keeps a reference to the caller's array rather than a copy and leaves position unchanged.
      buffer = bytes;
      length = bytes.Length;
    }

    public void Set(byte[] bytes, int offset, int length)
    {
      // Adopts the whole array directly; any other range is copied through iph80dj.g first.
      if (offset == 0 && length == bytes.Length)
      {
        Set(bytes);
        return;
      }

      Set(iph80dj.g(bytes, offset, length));
    }

    public void SetByte(int offset, byte b)
    {
      buffer[offset] = b;
    }

    public byte GetByte(int offset)
    {
      return buffer[offset];
    }

    public void SetInt(int offset, int b)
    {
      iph80dj.a(b, buffer, offset);
    }

    public virtual int GetLength()
    {
      return length;
    }

    // Returns the valid part of the buffer.
    public virtual byte[] GetArray()
    {
      // When the buffer is exactly full, the internal array itself is returned, so later changes
      // to it show up in the packet.
      if (length == buffer.Length)
        return buffer;
      else
        return iph80dj.g(buffer, 0, length);
    }

    public byte[] Slice(int offset)
    {
      return iph80dj.g(buffer, offset, length - offset);
    }

    // Expands the inner buffer so that "size" more bytes fit after the valid data.
    protected internal void EnsureCapacity(int size)
    {
      // Example: length 10, size 8 and a 16-byte buffer give a shortfall of 2, so an 18-byte array
      // is allocated; only the first length bytes are copied into it.
      int shortfall = length + size - buffer.Length;
      if (shortfall > 0)
      {
        byte[] clone = new byte[buffer.Length + shortfall];

        nsoftware.core.j2cs.iph80k.a(buffer, 0, clone, 0, length);
        buffer = clone;
      }
    }

    // The next set of methods are used to assemble a packet.
    public void StoreBytes(byte[] arr)
    {
      StoreBytes(arr, 0, arr.Length);
    }

    public void StoreBytes(byte[] bytes, int offset, int length)
    {
      EnsureCapacity(length);

      nsoftware.core.j2cs.iph80k.a(bytes, offset, buffer, position, length);

      position += length;
      this.length += length;
    }

    public void StoreBoolean(bool value)
    {
      Store((byte)(value ? 1 : 0));
    }

    public void StoreByte(int value)
    {
      Store((byte)value);
    }

    public void Store(byte value)
    {
      EnsureCapacity(1);

      buffer[position++] = value;
      length++;
    }

    public void StoreInt(int value)
    {
      Store(value, 4);
    }

    public void Store(long value)
    {
      Store(value, 8);
    }

    private void Store(long value, int size)
    {
      EnsureCapacity(size);

      iph80dj.a(value, buffer, position, size);

      position += size;
      length += size;
    }

    public void StoreString(string value)
    {
      StoreRaw(iph80dj.d(value));
    }

    public virtual void StoreRaw(byte[] data)
    {
      StoreRaw(data, 0, data.Length);
    }

    public void StoreRaw(byte[] data, int offset, int length)
    {
      // Writes a 4-byte length and then the bytes; storing 3 bytes adds 7 in all.
      EnsureCapacity(length + 4);
      StoreInt(length);
      StoreBytes(data, offset, length);
    }

    public void StoreRandomBytes(int length)
    {
      EnsureCapacity(length);
      byte[] value = new byte[length];
      // GetNonZeroBytes fills the array without any zero bytes.
      random.GetNonZeroBytes(value);
      nsoftware.core.j2cs.iph80k.a(value, 0, buffer, position, length);
      position += length;
      this.length += length;
    }


    protected internal void CheckRead(int length)
    {
      // Throws error 0 "Packet too short." when fewer than length bytes remain after position.
      if (position + length > this.length)
        throw new iph80bd(0, "Packet too short.");
    }

    // used to read into a caller-supplied array
    public int ReadBytes(byte[] out_Renamed, int offset, int length)
    {
      // Clamps instead of throwing. With 5 bytes left and 8 requested, it copies 5 and returns 5.
      length = System.Math.Min(this.length - position, length);

      nsoftware.core.j2cs.iph80k.a(buffer, position, out_Renamed, offset, length);

      position += length;
      return length;
    }

    // used to read a fixed number of bytes from the stream
    public byte[] FetchBytes(int length)
    {
      CheckRead(length);

      byte[] bytes = new byte[length];
      ReadBytes(bytes, 0, length);
      return bytes;
    }

    public byte[] FetchRemainingBytes()
    {
      return FetchBytes(length - position);
    }

    public string FetchString()
    {
      int i = 0;
      i = position;
      // Scans from position to the first zero byte and decodes the bytes before it; position then
      // moves past the terminator.
      while (i < length && buffer[i] != (byte)0)
        i++;

      if (!(i <= length))
      {
        string message = "Could not find null terminator for string.";
        throw new iph80bd(0, message);
      }

      string str = iph80dj.c(buffer, position, i - position);

      position = i + 1;
      return str;
    }

    public bool FetchBoolean()
    {
      return (FetchByte() != (byte)0);
    }

    public byte FetchByte()
    {
      CheckRead(1);

      return buffer[position++];
    }

    public long Fetch(int count)
    {
      CheckRead(count);

      // Reads count bytes through iph80dj.a; FetchInt and FetchLong call it with 4 and 8.
      long ret = iph80dj.a(buffer, position, count);
      position += count;

      return ret;
    }

    public int FetchInt()
    {
      return (int)Fetch(4);
    }

    public long FetchLong()
    {
      return Fetch(8);
    }

    public string FetchRawString()
    {
      return iph80dj.b(FetchRaw());
    }

    public virtual byte[] FetchRaw()
    {
      // Reads the 4-byte length prefix and then exactly that many bytes, the inverse of StoreRaw.
      return FetchBytes(FetchInt());
    }

    public virtual byte[] FetchMPInt()
    {
      // The prefix is a bit count rounded up to whole bytes: 9 bits read 2 bytes and 256 bits read
      // 32 bytes.
      return FetchBytes((FetchInt() + 7) / 8);
    }

	}
}
