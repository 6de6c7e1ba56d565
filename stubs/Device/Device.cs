// Stand-in for the GARRALIA270 instrument, which these machines lack. It listens on
// 127.0.0.1:3490 and speaks the frame format of GARRALIA270Communication.cs: 0x02, length high,
// length low, type, payload, 0x03. When a client connects it sends its whole display, one page of
// 128 columns a frame (type 2). Each button frame (type 1) it receives is sent back, and a press
// inverts that button's block on the display, so that every press visibly changes the LCD.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace GARRALIA270Device
{
    class Device
    {
        private byte[] m_lcd = new byte[1024];

        static void Main(string[] args)
        {
            new Device().Run();
        }

        private Device()
        {
            // A frame round the display and a chequered band across pages 2 and 3
            for (int col = 0; col < 128; col++)
            {
                m_lcd[col] = 0x04;
                m_lcd[7 * 128 + col] = 0x20;
                m_lcd[2 * 128 + col] = m_lcd[3 * 128 + col] = (byte)((col & 4) == 0 ? 0x0f : 0xf0);
            }
            for (int page = 0; page < 8; page++)
            {
                m_lcd[page * 128 + 2] = m_lcd[page * 128 + 125] = 0xff;
            }
        }

        private void Run()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 3490);
            listener.Start();
            Console.WriteLine("GARRALIA270 stand-in listening on 127.0.0.1:3490");
            while (true)
            {
                using (Socket client = listener.AcceptSocket())
                {
                    Console.WriteLine("Client connected");
                    client.NoDelay = true;
                    try
                    {
                        Serve(client);
                    }
                    catch (SocketException e)
                    {
                        Console.WriteLine(e.Message);
                    }
                    Console.WriteLine("Client gone");
                }
            }
        }

        private void Serve(Socket client)
        {
            for (int page = 0; page < 8; page++)
                SendPage(client, page);

            byte[] frame = new byte[6];
            while (Receive(client, frame, 1))
            {
                if (frame[0] != 0x02 || !Receive(client, frame, 2, 1))
                    continue;
                int length = (frame[1] << 8) | frame[2];
                byte[] whole = new byte[length];
                Array.Copy(frame, whole, 3);
                if (length < 5 || !Receive(client, whole, length - 3, 3))
                    continue;
                if (whole[3] != 0x01 || whole[length - 1] != 0x03)
                    continue;

                byte code = whole[4];
                Console.WriteLine("Button {0:x2}", code);
                client.Send(whole);
                int button = code & 0x7f;
                if ((code & 0x80) == 0 && button >= 1 && button <= 11)
                {
                    // Eleven blocks of 10 columns on pages 5 and 6, one for each button code
                    for (int col = (button - 1) * 11 + 3; col < (button - 1) * 11 + 13; col++)
                    {
                        m_lcd[5 * 128 + col] ^= 0xff;
                        m_lcd[6 * 128 + col] ^= 0xff;
                    }
                    SendPage(client, 5);
                    SendPage(client, 6);
                }
            }
        }

        /// <summary>
        /// Reads count bytes into buffer at offset; false when the client has closed.
        /// </summary>
        private static bool Receive(Socket client, byte[] buffer, int count, int offset = 0)
        {
            while (count > 0)
            {
                int n = client.Receive(buffer, offset, count, SocketFlags.None);
                if (n == 0)
                    return false;
                offset += n;
                count -= n;
            }
            return true;
        }

        /// <summary>
        /// One display frame: the page and column commands, then the 128 data words of the page.
        /// </summary>
        private void SendPage(Socket client, int page)
        {
            List<byte> frame = new List<byte>() { 0x02, 0, 0, 0x02 };
            frame.AddRange(new byte[] { (byte)(0xB0 + page), 0x01, 0x10, 0x01, 0x00, 0x01 });
            for (int col = 0; col < 128; col++)
            {
                frame.Add(m_lcd[page * 128 + col]);
                frame.Add(0x00);
            }
            frame.Add(0x03);
            frame[1] = (byte)(frame.Count >> 8);
            frame[2] = (byte)frame.Count;
            client.Send(frame.ToArray());
        }
    }
}
