// Replacement for the TFTP server library (CodePlex.JPMikkers.TFTP), which no registry here serves.
// A small real TFTP server (RFC 1350): read requests for files under RootPath, sent in 512-byte
// blocks from a port of their own, each block resent until acknowledged. Write requests are refused.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CodePlex.JPMikkers.TFTP
{
    public class TFTPServer
    {
        private const int BlockSize = 512;
        private UdpClient _socket;

        public string RootPath { get; set; }
        public IPEndPoint EndPoint { get; set; }

        public void Start()
        {
            _socket = new UdpClient(EndPoint);
            Thread thread = new Thread(listen) { IsBackground = true };
            thread.Start();
        }

        private void listen()
        {
            while (true)
            {
                IPEndPoint client = new IPEndPoint(IPAddress.Any, 0);
                byte[] request;
                try
                {
                    request = _socket.Receive(ref client);
                }
                catch (Exception)
                {
                    return;
                }
                byte[] copy = request;
                IPEndPoint peer = client;
                new Thread(() => serve(copy, peer)) { IsBackground = true }.Start();
            }
        }

        private void serve(byte[] request, IPEndPoint client)
        {
            using (UdpClient transfer = new UdpClient(new IPEndPoint(EndPoint.Address, 0)))
            {
                transfer.Client.ReceiveTimeout = 1000;
                int opcode = request.Length > 2 ? (request[0] << 8) | request[1] : 0;
                if (opcode != 1)
                {
                    sendError(transfer, client, 4, "only read requests are served");
                    return;
                }
                // Only the file name is read. The transfer mode and any option fields after it are
                // ignored, so every file goes out as raw octets in 512-byte blocks, where an RFC
                // 1350 server would convert netascii transfers.
                string name = Encoding.ASCII.GetString(request, 2, request.Length - 2).Split('\0')[0];
                string path = Path.Combine(RootPath, name.TrimStart('/', '\\'));
                byte[] data;
                try
                {
                    data = File.ReadAllBytes(path);
                }
                catch (Exception)
                {
                    sendError(transfer, client, 1, "file not found");
                    return;
                }
                for (int block = 1; (block - 1) * BlockSize <= data.Length; block++)
                {
                    int offset = (block - 1) * BlockSize;
                    int size = Math.Min(BlockSize, data.Length - offset);
                    byte[] packet = new byte[4 + size];
                    packet[1] = 3;
                    packet[2] = (byte)(block >> 8);
                    packet[3] = (byte)block;
                    Array.Copy(data, offset, packet, 4, size);
                    if (!sendBlock(transfer, client, packet, block))
                    {
                        return;
                    }
                }
            }
        }

        private static bool sendBlock(UdpClient transfer, IPEndPoint client, byte[] packet, int block)
        {
            for (int tries = 0; tries < 5; tries++)
            {
                transfer.Send(packet, packet.Length, client);
                try
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] ack = transfer.Receive(ref from);
                    if (ack.Length >= 4 && ack[1] == 4 && ((ack[2] << 8) | ack[3]) == (block & 0xffff))
                    {
                        return true;
                    }
                }
                catch (SocketException)
                {
                }
            }
            return false;
        }

        private static void sendError(UdpClient transfer, IPEndPoint client, int code, string message)
        {
            byte[] text = Encoding.ASCII.GetBytes(message);
            byte[] packet = new byte[5 + text.Length];
            packet[1] = 5;
            packet[3] = (byte)code;
            Array.Copy(text, 0, packet, 4, text.Length);
            transfer.Send(packet, packet.Length, client);
        }
    }
}
