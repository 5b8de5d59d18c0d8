using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using LogicSer;

/// <summary>
/// TCP client of the game server. A frame is an int32 body length and an int32 MsgId (both big
/// endian) followed by the UTF-8 JSON body. A reader thread queues incoming frames; Dispatch hands
/// them to the registered handlers on the calling (main) thread.
/// </summary>
public class SocketTcp
{
    private Stream stream;
    private readonly ConcurrentQueue<KeyValuePair<MsgId, string>> received = new ConcurrentQueue<KeyValuePair<MsgId, string>>();
    /// <summary>
    /// One handler per MsgId: the scripts register a fresh closure before each request, so a later
    /// registration replaces the earlier one.
    /// </summary>
    private readonly Dictionary<MsgId, Action<string>> handlers = new Dictionary<MsgId, Action<string>>();

    public void Connect(string host, int port)
    {
        stream = new TcpClient(host, port).GetStream();
        var reader = new Thread(() =>
        {
            try
            {
                KeyValuePair<MsgId, string>? frame;
                while ((frame = ReadFrame(stream)) != null)
                {
                    received.Enqueue(frame.Value);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        });
        reader.IsBackground = true;
        reader.Start();
    }

    public void Close()
    {
        if (stream != null)
        {
            stream.Dispose();
        }
    }

    public void RegistFunc<T>(MsgId id, Action<T> handler)
    {
        handlers[id] = json => handler(JsonSerializer.Deserialize<T>(json));
    }

    /// <summary>
    /// Runs the handlers of the frames received so far, in arrival order; frames nobody listens
    /// to are dropped.
    /// </summary>
    public void Dispatch()
    {
        KeyValuePair<MsgId, string> frame;
        while (received.TryDequeue(out frame))
        {
            Action<string> handler;
            if (handlers.TryGetValue(frame.Key, out handler))
            {
                handler(frame.Value);
            }
        }
    }

    /// <summary>
    /// The meaning of the bool is not visible from the callers; it has no effect here.
    /// </summary>
    public void SendDataToServer<T>(MsgId id, Action<T> fill, bool flag = false) where T : new()
    {
        var req = new T();
        if (fill != null)
        {
            fill(req);
        }
        WriteFrame(stream, id, req);
    }

    /// <summary>
    /// Builds the request named "Req" + the MsgId's name (ReqGuildList for GuildList); a null
    /// filler sends it empty.
    /// </summary>
    public void SendDataToServer(MsgId id, Action<dynamic> fill)
    {
        object req = Activator.CreateInstance(typeof(MsgId).Assembly.GetType("LogicSer.Req" + id, true));
        if (fill != null)
        {
            fill(req);
        }
        WriteFrame(stream, id, req);
    }

    public void SendAndListen<TReq, TRes>(MsgId id, Action<TReq> fill, Action<TRes> onRes, bool flag = false) where TReq : new()
    {
        RegistFunc(id, onRes);
        SendDataToServer(id, fill);
    }

    public void SendAndListen<TReq, TRes>(MsgId id, Action<TRes> onRes, bool flag = false) where TReq : new()
    {
        RegistFunc(id, onRes);
        SendDataToServer<TReq>(id, null);
    }

    public static void WriteFrame(Stream stream, MsgId id, object body)
    {
        byte[] json = JsonSerializer.SerializeToUtf8Bytes(body, body.GetType());
        byte[] frame = new byte[8 + json.Length];
        BinaryPrimitives.WriteInt32BigEndian(frame, json.Length);
        BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), (int)id);
        json.CopyTo(frame, 8);
        lock (stream)
        {
            stream.Write(frame, 0, frame.Length);
        }
    }

    /// <summary>
    /// Blocks for the next frame; null when the peer has closed the connection.
    /// </summary>
    public static KeyValuePair<MsgId, string>? ReadFrame(Stream stream)
    {
        byte[] head = new byte[8];
        if (!ReadAll(stream, head))
        {
            return null;
        }
        byte[] body = new byte[BinaryPrimitives.ReadInt32BigEndian(head)];
        if (!ReadAll(stream, body))
        {
            return null;
        }
        var id = (MsgId)BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(4));
        return new KeyValuePair<MsgId, string>(id, Encoding.UTF8.GetString(body));
    }

    private static bool ReadAll(Stream stream, byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0)
            {
                return false;
            }
            read += n;
        }
        return true;
    }
}
