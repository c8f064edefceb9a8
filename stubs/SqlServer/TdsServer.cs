// Part of the SQL Server stand-in (see Program.cs): the wire protocol. It serves PRELOGIN, LOGIN7
// and SQL batches of TDS 7.4, as much as System.Data.SqlClient needs to log in and run a batch.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public class TdsServer
    {
        internal const int PacketSize = 4096;
        private readonly TcpListener _listener;
        private readonly Store _store;

        public TdsServer(Store store, int port)
        {
            _store = store;
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>
        /// The port it listens on: the one asked for, or the one the system chose for port 0.
        /// </summary>
        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        /// <summary>
        /// Starts listening and serves each connection on its own thread until the client closes
        /// it (SqlClient pools and reuses connections).
        /// </summary>
        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        #region Messages
        private void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        if (type == 0x12)
                        {
                            WriteMessage(stream, Prelogin());
                        }
                        else if (type == 0x10)
                        {
                            WriteMessage(stream, new Tokens().LoginAck().ToArray());
                        }
                        else if (type == 0x01)
                        {
                            WriteMessage(stream, Batch(message));
                        }
                    }
                }
                catch (IOException)
                {
                    // The client went away.
                }
            }
        }

        /// <summary>
        /// Reads one message, which may span packets: each has an 8-byte header (type, status
        /// whose bit 0 marks the last packet, big-endian length including the header, spid,
        /// packet id, window). Returns null when the client has closed the connection.
        /// </summary>
        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFull(stream, header))
                {
                    return null;
                }
                type = header[0];
                byte[] payload = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFull(stream, payload))
                {
                    return null;
                }
                message.Write(payload, 0, payload.Length);
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private static bool ReadFull(Stream stream, byte[] buffer)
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

        /// <summary>
        /// Sends a reply (type 0x04) in packets of at most the negotiated packet size.
        /// </summary>
        private static void WriteMessage(Stream stream, byte[] message)
        {
            byte id = 1;
            int offset = 0;
            do
            {
                int size = Math.Min(PacketSize - 8, message.Length - offset);
                byte[] packet = new byte[size + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(offset + size == message.Length ? 1 : 0);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = id++;
                Buffer.BlockCopy(message, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            }
            while (offset < message.Length);
        }

        /// <summary>
        /// The options VERSION, ENCRYPTION (0x02: not supported), INSTOPT, THREADID and MARS: a
        /// row each of token, offset from the payload's start and length, then 0xFF, then the data.
        /// </summary>
        private static byte[] Prelogin()
        {
            byte[][] data = { new byte[] { 15, 0, 7, 208, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            MemoryStream ms = new MemoryStream();
            int offset = data.Length * 5 + 1;
            for (int token = 0; token < data.Length; token++)
            {
                ms.Write(new byte[] { (byte)token, (byte)(offset >> 8), (byte)offset, 0, (byte)data[token].Length }, 0, 5);
                offset += data[token].Length;
            }
            ms.WriteByte(0xFF);
            foreach (byte[] d in data)
            {
                ms.Write(d, 0, d.Length);
            }
            return ms.ToArray();
        }

        /// <summary>
        /// Runs a SQL batch: after ALL_HEADERS (a little-endian length counted from its start)
        /// comes the SQL text in UTF-16LE. Replies with a result set for each procedure that
        /// returned rows, and an error where the batch stopped.
        /// </summary>
        private byte[] Batch(byte[] message)
        {
            int headers = BitConverter.ToInt32(message, 0);
            string sql = Encoding.Unicode.GetString(message, headers, message.Length - headers);
            List<Table> results = new List<Table>();
            Tokens reply = new Tokens();
            try
            {
                _store.Run(sql, results);
            }
            catch (SqlError e)
            {
                results.ForEach(t => reply.Table(t, true));
                return reply.Error(e.Number, e.Message).ToArray();
            }
            for (int i = 0; i < results.Count; i++)
            {
                reply.Table(results[i], i < results.Count - 1);
            }
            if (results.Count == 0)
            {
                reply.Done(0, 0, 0);
            }
            return reply.ToArray();
        }
        #endregion
    }

    /// <summary>
    /// The tokens of one reply, little-endian, with text in UTF-16LE.
    /// </summary>
    internal class Tokens
    {
        private readonly MemoryStream _ms = new MemoryStream();
        private readonly BinaryWriter _w;

        public Tokens()
        {
            _w = new BinaryWriter(_ms);
        }

        public byte[] ToArray()
        {
            return _ms.ToArray();
        }

        /// <summary>
        /// A string as a byte count of characters, then UTF-16LE.
        /// </summary>
        private void BVarchar(string text)
        {
            _w.Write((byte)text.Length);
            _w.Write(Encoding.Unicode.GetBytes(text));
        }

        /// <summary>
        /// LOGINACK for TDS 7.4, ENVCHANGE of the packet size, DONE.
        /// </summary>
        public Tokens LoginAck()
        {
            const string program = "SQL Server stand-in";
            _w.Write((byte)0xAD);
            _w.Write((ushort)(1 + 4 + 1 + program.Length * 2 + 4));
            _w.Write((byte)1);
            _w.Write(new byte[] { 0x74, 0, 0, 4 });
            BVarchar(program);
            _w.Write(new byte[] { 15, 0, 7, 208 });

            string size = TdsServer.PacketSize.ToString();
            _w.Write((byte)0xE3);
            _w.Write((ushort)(1 + 2 * (1 + size.Length * 2)));
            _w.Write((byte)4);
            BVarchar(size);
            BVarchar(size);
            return Done(0, 0, 0);
        }

        public Tokens Done(ushort status, ushort command, long rows)
        {
            _w.Write((byte)0xFD);
            _w.Write(status);
            _w.Write(command);
            _w.Write(rows);
            return this;
        }

        /// <summary>
        /// COLMETADATA with NVARCHAR(4000) columns, a ROW each, DONE with the row count; more
        /// marks a result that others follow.
        /// </summary>
        public Tokens Table(Table table, bool more)
        {
            _w.Write((byte)0x81);
            _w.Write((ushort)table.Columns.Length);
            foreach (string column in table.Columns)
            {
                _w.Write(0u);
                _w.Write((ushort)1);
                _w.Write((byte)0xE7);
                _w.Write((ushort)8000);
                _w.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
                BVarchar(column);
            }
            foreach (string[] row in table.Rows)
            {
                _w.Write((byte)0xD1);
                foreach (string value in row)
                {
                    if (value == null)
                    {
                        _w.Write((ushort)0xFFFF);
                        continue;
                    }
                    byte[] bytes = Encoding.Unicode.GetBytes(value);
                    _w.Write((ushort)bytes.Length);
                    _w.Write(bytes);
                }
            }
            return Done((ushort)(more ? 0x11 : 0x10), 0xC1, table.Rows.Count);
        }

        /// <summary>
        /// ERROR of class 16, then DONE with the error bit; SqlClient throws a SqlException with
        /// that number and text.
        /// </summary>
        public Tokens Error(int number, string message)
        {
            _w.Write((byte)0xAA);
            _w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + 1 + 4));
            _w.Write(number);
            _w.Write((byte)1);
            _w.Write((byte)16);
            _w.Write((ushort)message.Length);
            _w.Write(Encoding.Unicode.GetBytes(message));
            BVarchar("");
            BVarchar("");
            _w.Write(1);
            return Done(2, 0, 0);
        }
    }
}
