/*
 * Talks to a GARRALIA270 instrument over one TCP connection on port 3490, turning its byte stream
 * into button and display events and sending button frames back. Connect opens the socket and
 * calls WaitForData, which posts an asynchronous receive. OnDataReceived copies the received bytes
 * into a 4096-byte ring shared through rxhead and rxtail, cuts out complete frames, hands each to
 * HandleMessage, then calls WaitForData again, so the loop runs until the connection closes. A
 * frame is 0x02, a big-endian 16-bit total length, a type byte, a payload, and 0x03 as its last
 * byte. Type 1 goes to HandleButton and type 2 to HandleLcdMessage, and results reach the UI only
 * through the delegates given to the constructor.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using virtualsdt270.XML;

namespace virtualsdt270
{
    /// <summary>
    /// Summary description for GARRALIA270Communication.
    /// </summary>
    internal class GARRALIA270Communication
    {

        /// <summary>
        /// These values double as the wire codes carried in byte 4 of a button frame. A release
        /// code is the press code with bit 0x80 set, e.g. BTN_UP_DOWN 0x06 becomes BTN_UP_UP 0x86.
        /// </summary>
        public enum ButtonState : int
        {
            BTN_FCT1_DOWN = 0x01,
            BTN_FCT2_DOWN = 0x02,
            BTN_FCT3_DOWN = 0x03,
            BTN_MEM_SAVE_DOWN = 0x04,
            BTN_MEM_PLUS_DOWN = 0x05,

            BTN_UP_DOWN = 0x06,
            BTN_DOWN_DOWN = 0x07,
            BTN_LEFT_DOWN = 0x08,
            BTN_RIGHT_DOWN = 0x09,
            BTN_ENTER_DOWN = 0x0a,
            BTN_BACKLIGHT_DOWN = 0x0b,

            BTN_FCT1_UP = 0x81,
            BTN_FCT2_UP = 0x82,
            BTN_FCT3_UP = 0x83,
            BTN_MEM_SAVE_UP = 0x84,
            BTN_MEM_PLUS_UP = 0x85,

            BTN_UP_UP = 0x86,
            BTN_DOWN_UP = 0x87,
            BTN_LEFT_UP = 0x88,
            BTN_RIGHT_UP = 0x89,
            BTN_ENTER_UP = 0x8a,
            BTN_BACKLIGHT_UP = 0x8b
        }

        /// <summary>
        /// Completion handler for the receive; WaitForData creates it when it is null, including
        /// after Disconnect clears it.
        /// </summary>
        public AsyncCallback pfnCallBack;
        /// <summary>
        /// Connect replaces this with a fresh socket each time, so the one made in the constructor
        /// only answers p_Connected until then.
        /// </summary>
        public Socket m_socClient;

        private IAsyncResult m_asynResult;
        /// <summary>
        /// Ring capacity; the receive size keeps one slot free, so rxhead equal to rxtail can only
        /// mean there are no unparsed bytes.
        /// </summary>
        private int RXSIZE = 4096;
        /// <summary>
        /// rxhead is where the next received byte is written and wraps to 0 at RXSIZE; rxtail marks
        /// the oldest byte not yet parsed and is parked on a 0x02 while its frame is incomplete.
        /// </summary>
        private int rxhead = 0;
        private int rxtail = 0;
        /// <summary>
        /// Display memory of 1024 bytes each, allocated by the constructor.
        /// </summary>
        public byte[] lcdmem;
        public byte[] oldlcdmem;

        // The HandleCmdDelegate is used, since we want to log data 
        // from another thread.
        private HandleLcdCmdDelegate m_cmdDelegate = null;
        // The HandleDataDelegate is used, since we want to log data 
        // from another thread.
        private HandleLcdDataDelegate m_dataDelegate = null;
        // The statusDelegate is used, since we want to use statusbar 
        // from another thread.
        private StatusDelegate m_statusDelegate = null;
        private ShowButtonActionDelegate m_buttonActionDelegate = null;
        //
        private UpdateLcdDelegate m_updateLcd = null;

        private string m_IPAddress = null;
        // ip address of the Client

        byte[] m_DataBuffer = new byte[8194];
        /// <summary>
        /// Ring storage indexed through rxhead and rxtail modulo RXSIZE, so only its first 4096
        /// bytes are used.
        /// </summary>
        byte[] m_RxBuffer = new byte[8194];
        /// <summary>
        /// Set by DisconnectCallback; Disconnect blocks on it until the asynchronous disconnect has
        /// completed.
        /// </summary>
        private ManualResetEvent disconnectDone = new ManualResetEvent (false);
        private ManualResetEvent recevingData = new ManualResetEvent (false);

        /// <summary>
        /// Stores the address text and the UI delegates; no connection is attempted until Connect
        /// runs.
        /// </summary>
        public GARRALIA270Communication (string IPAddress, StatusDelegate statusDelegate, ShowButtonActionDelegate btnDelegate, HandleLcdCmdDelegate cmdDelegate, HandleLcdDataDelegate dataDelegate, UpdateLcdDelegate updateLcd)
        {
            m_socClient = new Socket (System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            m_IPAddress = IPAddress;
            m_cmdDelegate = cmdDelegate;
            m_dataDelegate = dataDelegate;
            m_buttonActionDelegate = btnDelegate;
            m_statusDelegate = statusDelegate;
            m_updateLcd = updateLcd;
            lcdmem = new byte[1024];
            oldlcdmem = new byte[1024];
        }

        public bool p_Connected
        {
            get
            {
                return (m_socClient.Connected);
            }
        }

        /// <summary>
        /// Posts one asynchronous receive into m_DataBuffer that completes in OnDataReceived;
        /// returning early when the socket is not connected is what ends the receive loop.
        /// </summary>
        public void WaitForData ()
        {
            if (m_socClient.Connected == false)
                return;

            if (pfnCallBack == null)
            {
                pfnCallBack = new AsyncCallback (OnDataReceived);
            }
            try
            {
                // If BeginReceive throws, only a connection reset is reported. Any other
                // SocketException is swallowed and no receive is pending afterwards. A receive
                // takes no more than the ring has free, so no unparsed byte is overwritten.
                int free = RXSIZE - 1 - (rxhead - rxtail + RXSIZE) % RXSIZE;
                // With rxhead 10 and rxtail 4, six bytes are unparsed, so 4096 - 1 - 6 = 4089 may
                // be received; after a wrap, rxhead 2 and rxtail 4090 give (2 - 4090 + 4096) %
                // 4096 = 8 unparsed bytes.
                m_asynResult = m_socClient.BeginReceive (m_DataBuffer, 0, free, SocketFlags.None, pfnCallBack, null);
            }
            catch (SocketException se)
            {
                // test for an abortive discconect
                if (se.SocketErrorCode == SocketError.ConnectionReset)
                {
                    MessageBox.Show ("The connection is closed by the garralia270", "Network message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    m_socClient.Close ();
                    m_statusDelegate.Invoke ("garralia270 disconnected.");
                }
            }
        }

        /// <summary>
        /// Folds the packet into a 16-bit XOR of big-endian byte pairs seeded with 0x5555, then
        /// swaps the two bytes of the result; size is stepped by two, so an even size covers whole
        /// pairs.
        /// </summary>
        private short CalculateCrc (byte[] packet, int size)
        {
            short crcvalue = 0x5555;
            int tmp = 0;

            for (int i = 0; i < size; i += 2)
            {
                crcvalue = (short)(crcvalue ^ ((packet[i] << 8) | packet[i + 1]));
            }

            // Example: a single pair 0x02, 0x00 gives 0x5555 ^ 0x0200 = 0x5755, returned as
            // 0x5557. The shift works on the sign-extended int, and the cast keeps only the low 16
            // bits.
            tmp = ((crcvalue & 0xFF00) >> 8);
            crcvalue = (short)((crcvalue << 8) | tmp);
            return crcvalue;
        }

        /// <summary>
        /// Unpacks the payload from byte 4 onwards into little-endian 16-bit words, then passes
        /// each word to the command or data delegate in arrival order.
        /// </summary>
        public void HandleLcdMessage (byte[] packet, int len)
        {
            Int16[] lcd;
			int nr;
			int cmdchars = 0;

			// Sized len + 10, which is more than the number of words the loop below can produce.
			lcd = new Int16[len+10];

			// A pair is taken while its first byte lies before len - 1. For len 9, bytes 4-5 and
			// 6-7 become two words, and the 0x03 at byte 8 is left out.
			for (nr = 4; nr < (len - 1); nr = nr + 2)
			{
				lcd[cmdchars] = packet[nr];
				lcd[cmdchars] = (Int16) (lcd[cmdchars] | (packet[nr + 1] << 8));
				cmdchars++;
			}
			for (nr = 0; nr < cmdchars; nr++)
			{
				// Masking with 0xFFFF undoes the sign extension of a negative Int16, so any word
				// with a nonzero high byte counts as a command: 0x0141 goes to m_cmdDelegate and
				// 0x0041 to m_dataDelegate.
				if ((lcd[nr] & 0xFFFF) > 0xff)
				{
					m_cmdDelegate.Invoke (lcd[nr]);
				}
				else
					m_dataDelegate.Invoke (lcd[nr]);
			}
		}

        /// <summary>
        /// Dispatches a complete frame by its type byte at offset 3; types other than 1 and 2 are
        /// dropped without any notice.
        /// </summary>
        public void HandleMessage (byte[] message, short len)
        {
            switch (message[3])
            {
                case 1:
                    {
                        HandleButton (message, len);
                        break;
                    }
                case 2:
                    {
                        HandleLcdMessage (message, len);
                        break;
                    }
            }
        }

        /// <summary>
        /// Appends the received bytes to the ring and scans from rxtail for complete frames,
        /// dispatching each one. It then moves rxtail past everything consumed, refreshes the
        /// display and posts the next receive.
        /// </summary>
        public void OnDataReceived (IAsyncResult asyn)
        {
            try
            {
                // Once the socket is no longer connected, for example after Close, the handler
                // returns without posting another receive, which ends the loop.
                if (m_socClient.Connected)
                {

                    int iRx = m_socClient.EndReceive (asyn);

                    // EndReceive returns 0 when the instrument has closed the connection.
                    if (iRx == 0)
                    {
                        MessageBox.Show ("The connection is closed by the garralia270", "Network message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        m_socClient.Close ();
                        m_statusDelegate.Invoke ("garralia270 disconnected.");
                        return;
                    }

                    // No overflow check is needed here, because WaitForData asked for no more
                    // bytes than the ring had free.
                    for (int i = 0; i < iRx; i++)
                    {
                        m_RxBuffer[rxhead++] = m_DataBuffer[i];
                        if (rxhead >= RXSIZE)
                            rxhead = 0;
                    }

                    int framelen = 0;
                    int msglen = 0;
                    int endmarker = 0;
                    // Count of unparsed bytes; after a wrap, rxhead 2 and rxtail 4090 give 2 +
                    // 4096 - 4090 = 8.
                    if (rxtail > rxhead)
                        msglen = rxhead + RXSIZE - rxtail;
                    else
                        msglen = rxhead - rxtail;
                    // Frames are copied out contiguously, so one that crosses the end of the ring
                    // reaches HandleMessage in one piece.
                    byte[] message = new byte[RXSIZE + 2];
                    int len = 0, index = 0;
                    // Bytes outside a recognised frame are passed over here and dropped when
                    // rxtail moves at the end of the pass.
                    for (; len < msglen; len++)
                    {
                        index = (rxtail + len);
                        if (index >= RXSIZE)

                            index -= RXSIZE;
                        // Only a 0x02 can start a frame, and each of its two length bytes is read
                        // through the ring wrap on its own.
                        if (m_RxBuffer[index] == 0x2)
                        {
                            if (index + 1 >= RXSIZE)

                                framelen = m_RxBuffer[index + 1 - RXSIZE] << 8;
                            else
                                framelen = m_RxBuffer[index + 1] << 8;
                            if (index + 2 >= RXSIZE)

                                framelen |= m_RxBuffer[index + 2 - RXSIZE];
                            else
                                framelen |= m_RxBuffer[index + 2];
                            // Ring bytes that have not arrived yet still hold older data, so
                            // the length counts only once its two bytes are here, and the end
                            // marker only once the whole frame is.
                            int avail = msglen - len;
                            // Example: from the 0x02 the ring holds 02 00 06 01 06 03, so framelen
                            // is 6 and avail is 6. The frame counts as arrived, and the byte at
                            // index + 5 is the 0x03 end marker.
                            bool arrived = avail >= 3 && framelen <= avail;
                            // A length outside 1..RXSIZE - 1 cannot be a frame in the ring, so
                            // this 0x02 is treated as ordinary data.
                            if (avail >= 3 && (framelen < 1 || framelen >= RXSIZE))
                                continue;
                            if (!arrived)
                                endmarker = 0;
                            else if (index + framelen - 1 >= RXSIZE)

                                endmarker = m_RxBuffer[index + framelen - 1 - RXSIZE];
                            else
                                endmarker = m_RxBuffer[index + framelen - 1];
                            if (endmarker == 0x3) // end of packet
                            {
                                if (index >= RXSIZE)
                                    index -= RXSIZE;
                                for (int i = 0; i < framelen; i++)
                                {
                                    int pos;
                                    if (index + i >= RXSIZE)
                                        pos = index + i - RXSIZE;
                                    else
                                        pos = index + i;
                                    message[i] = m_RxBuffer[pos];
                                }
                                HandleMessage (message, (short)framelen);
                                // Together with the loop's len++, this moves len past the whole
                                // frame so its bytes are not scanned again; in the example, len
                                // goes from 0 to 6.
                                len += (framelen - 1);
                            }
                            else if (!arrived)
                            {
                                // Not all of the frame is here: park rxtail on the start marker
                                // and wait for more bytes before parsing the frame. The display is
                                // not refreshed on this pass.
                                rxtail += len;
                                if (rxtail >= RXSIZE)
                                    rxtail -= RXSIZE;
                                WaitForData ();
                                return;
                            }
                            // Otherwise the whole frame is here but does not end with the marker,
                            // so scanning goes on past this start marker as if it were data.
                        }
                    }
                    // Everything scanned in this pass, frames and skipped bytes alike, is now
                    // consumed.
                    rxtail += len;
                    if (rxtail >= RXSIZE)
                        rxtail -= RXSIZE;

                    // The display refresh runs once per completed pass, after every frame found in
                    // that pass has been dispatched.
                    m_updateLcd.Invoke ();

                    WaitForData ();

                }
            }
            catch (SocketException se)
            {
                // test for an abortive discconect
                if (se.SocketErrorCode == SocketError.ConnectionReset)
                {
                    // Only a reset connection is reported to the user; any other SocketException
                    // ends the loop with no new receive posted.
                    MessageBox.Show ("The connection is closed by the garralia270", "Network message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    m_socClient.Close ();
                    m_statusDelegate.Invoke ("garralia270 disconnected.");
                }
            }
        }

        /// <summary>
        /// Maps byte 4 of a button frame to the matching ButtonState value. Codes not listed raise
        /// no callback.
        /// </summary>
        public void HandleButton (byte[] packet, int len)
        {
            // Each case hands on the same value it matched, so the delegate receives the byte
            // exactly as it arrived at packet[4].
            switch (packet[4])
            {
                case 0x06: // up
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_UP_DOWN);
                        break;
                    }
                case 0x07: // dow
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_DOWN_DOWN);
                        break;
                    }
                case 0x08: // left
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_LEFT_DOWN);
                        break;
                    }
                case 0x09: // right
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_RIGHT_DOWN);
                        break;
                    }
                case 0x01: // f1
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_FCT1_DOWN);
                        break;
                    }
                case 0x02: // f2
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_FCT2_DOWN);
                        break;
                    }
                case 0x03: // f3
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_FCT3_DOWN);
                        break;
                    }
                case 0x04: // mem save
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_MEM_SAVE_DOWN);
                        break;
                    }
                case 0x05: // mem+
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_MEM_PLUS_DOWN);
                        break;
                    }
                // special button 
                case 0x0B: // +/-
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_BACKLIGHT_DOWN);
                        break;
                    }
                // enter
                case 0x0A: // enter
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_ENTER_DOWN);
                        break;
                    }
                // released
                case 0x86: // up
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_UP_UP);
                        break;
                    }
                case 0x87: // dow
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_DOWN_UP);
                        break;
                    }
                case 0x88: // left
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_LEFT_UP);
                        break;
                    }
                case 0x89: // right
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_RIGHT_UP);
                        break;
                    }
                case 0x81: // f1
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_FCT1_UP);
                        break;
                    }
                case 0x82: // f2
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_FCT2_UP);
                        break;
                    }
                case 0x83: // f3
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_FCT3_UP);
                        break;
                    }
                case 0x84: // mem save
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_MEM_SAVE_UP);
                        break;
                    }
                case 0x85: // mem+
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_MEM_PLUS_UP);
                        break;
                    }
                // special button 
                case 0x8B: // +/-
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_BACKLIGHT_UP);
                        break;
                    }
                // enter
                case 0x8A: // enter
                    {
                        m_buttonActionDelegate.Invoke ((byte)ButtonState.BTN_ENTER_UP);
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds a six-byte frame in the layout OnDataReceived parses: start 0x02, length 0x0006
        /// big-endian, type 1, the button code and end 0x03, with no checksum.
        /// </summary>
        public void SendButtonMessage (byte state)
        {
            byte[] message = new byte[6];
            message[0] = 0x2; // start byte
            message[1] = 0;
            message[2] = 0x6;
            message[3] = 0x1;
            message[4] = state;
            // crc is disabled
            message[5] = 0x3; // end byte

            // The frame is built before this check, but nothing is echoed or sent unless the
            // socket is connected.
            if ((m_socClient == null) || (m_socClient.Connected == false))
            {
                MessageBox.Show ("Please fist connect and turn on the GARRALIA device.", "Network connection error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                // The action is reported locally before the frame goes out, so the UI shows it
                // even if Send then throws; Send is synchronous and its exceptions reach the
                // caller.
                m_buttonActionDelegate.Invoke (state);
                m_socClient.Send (message, message.Length, SocketFlags.None);
            }

        }

        /// <summary>
        /// Has an event-handler signature so it can be wired to a UI event; sender and e are not
        /// used.
        /// </summary>
        public void Connect (object sender, System.EventArgs e)
        {
            try
            {
                // create the socket object
                m_socClient = new Socket (System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                // IPAddress.Parse throws on malformed text, and the catch below reports that as a
                // failed connection.
                IPAddress ipAdd = IPAddress.Parse (m_IPAddress);
                int port = 3490;
                // ipAdd.Address is the numeric form of an IPv4 address, so only IPv4 text works
                // here.
                IPEndPoint remoteEP = new IPEndPoint (ipAdd.Address, port);
                m_socClient.Connect (remoteEP);

                m_statusDelegate.Invoke ("GARRALIA2xx connected.");

                // Starts the receive loop; without this call no incoming frame is ever read.
                WaitForData ();


            }
            catch (Exception se)
            {
                MessageBox.Show ("Could not connect to GARRALIA2xx:\r\n" + se.Message, "Network connection error");
                m_statusDelegate.Invoke ("Could not connect to GARRALIA2xx.");
                // The failed socket is closed, and a later Connect creates a new one.
                m_socClient.Close ();
            }
        }

        /// <summary>
        /// Shuts down both directions and starts an asynchronous disconnect that leaves the socket
        /// reusable. It then blocks the calling thread until DisconnectCallback sets
        /// disconnectDone.
        /// </summary>
        public void Disconnect ()
        {
            try
            {
                if (m_socClient.Connected)
                {
                    pfnCallBack = null;
                    m_socClient.Shutdown (SocketShutdown.Both);
                    m_socClient.BeginDisconnect (true, new AsyncCallback (DisconnectCallback), m_socClient);
                    disconnectDone.WaitOne ();

                    if (m_socClient.Connected)
                    {
                        Console.WriteLine ("We're still connected");
                    }
                    else
                    {
                        Console.WriteLine ("We're disconnected");
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show ("Exception during disconnect of GARRALIA270: " + e.Message);
            }
        }

        /// <summary>
        /// Receives the socket through AsyncState, as passed by Disconnect, and completes the
        /// disconnect before it releases the waiting caller.
        /// </summary>
        public void DisconnectCallback (IAsyncResult ar)
        {
            // Complete the disconnect request.
            Socket s = (Socket)ar.AsyncState;
            s.EndDisconnect (ar);

            // Signal that the disconnect is complete.
            disconnectDone.Set ();
        }
    }
}
