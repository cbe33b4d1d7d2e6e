/*
 * Exchanges request and response messages with an instrument over one of two transports, chosen by
 * IS_CY: the cyVCP object, which takes raw message bytes and an expected reply length, or the
 * SerialPort pat_port, which is written to and then polled until a CR LF pair arrives. A caller
 * opens a port with openPort, sets snd to the outgoing message and next_message to Read or Write,
 * then calls SendAndReceive with the expected reply length. Each path passes the reply bytes to
 * DataReceived, which builds rcv and accepts it only if it reports itself valid and echoes the
 * address and data type of snd. Failures are shown in message boxes and logged, and reach callers
 * only as false or null.
 */
using PelviRen.Formating;
using PelviRen.Properties;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using NLog;
using USB_Serial_I2C_Project;

namespace PelviRen.Communication
{
    public sealed class LantelinCommunication
    {

        /// <summary>
        /// Created on the first read of Instance and shared by every caller after that, so the port
        /// state and the snd/rcv pair are global to the program.
        /// </summary>
        private static LantelinCommunication instance = null;

        /// <summary>
        /// Stays null until the serial branch of openPort runs; the IS_CY path never assigns it.
        /// </summary>
        public SerialPort pat_port;
        /// <summary>
        /// Counts polling iterations, not milliseconds: each idle pass sleeps 1 ms and each byte
        /// read also uses one pass, so a reply waits at most about 3000 idle milliseconds and can
        /// hold at most 3000 bytes.
        /// </summary>
        private int timeout = 3000;
        /// <summary>
        /// Read only when openPort builds a new SerialPort, so SetBaudRate must be called before
        /// opening to take effect.
        /// </summary>
        private int baudRate = 100000;
        private int writeTimeout = 1000;

        /// <summary>
        /// Must be set before SendAndReceive; its bytes are what is sent, and its address and data
        /// type are what the reply is compared with.
        /// </summary>
        public Message snd;
        /// <summary>
        /// Replaced by DataReceived on every Read or Write reply, including replies that then fail
        /// the check.
        /// </summary>
        public Message rcv;

        private static NLog.Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Selects how DataReceived parses the next reply; any value other than Read or Write makes
        /// the exchange fail without parsing.
        /// </summary>
        public Packet.PacketType next_message;

        public CyVCP cyVCP = new CyVCP();
        /// <summary>
        /// Must be set before openPort and left unchanged until closePort, because openPort,
        /// closePort and SendAndReceive all branch on it.
        /// </summary>
        public bool IS_CY;
        public byte ComPortNumber;

        private LantelinCommunication()   // Singleton class
        {
        }

        public static LantelinCommunication Instance
        {
            get
            {
                if (instance == null) { instance = new LantelinCommunication(); }

                return instance;
            }
        }

        public void SetBaudRate(int baudRate)
        {
            this.baudRate = baudRate;
        }

        public bool IsPortOpen()
        {
            // The port name must still be listed by the operating system, so a device removed
            // while open reads as closed even if IsOpen is still true; returns false while
            // pat_port is null, as it is in IS_CY mode unless the serial branch ran before.
            return pat_port != null && scanPorts().Contains(pat_port.PortName) && pat_port.IsOpen;
        }

        public bool openPort(string port)
        {
            if (IS_CY)
            {
                // Takes everything after the first three characters as the port number, so "COM7"
                // gives 7; a non-numeric suffix throws out of this method, since this branch has
                // no try, and numbers above 255 wrap in the byte cast.
                ComPortNumber = (byte)Convert.ToInt32(port.Substring(3));

                bool is_open = false;

                // Port number 0 is never passed on and is reported as not opened.
                if (ComPortNumber > 0)
                {
                    is_open = cyVCP.OpenPort(ComPortNumber);
                }

                return is_open;
            }

            // A new SerialPort replaces any previous one; the old object is not closed here.
            pat_port = new SerialPort(port);

            pat_port.BaudRate = baudRate;
            pat_port.WriteTimeout = writeTimeout;

            try
            {
                pat_port.Open();
                // Clearing both buffers right after opening keeps bytes left over from before the
                // open out of the first reply.
                pat_port.DiscardInBuffer();
                pat_port.DiscardOutBuffer();

                if (pat_port.IsOpen)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Open failures, such as a port that is in use or not present, are shown to the
                // user and reported as false.
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Closes whichever transport IS_CY selects; any exception is shown in a message box and
        /// gives false.
        /// </summary>
        public bool closePort()
        {
            try
            {
                if (IS_CY)
                {
                    return cyVCP.ClosePort();
                }

                pat_port.Close();

                if (!pat_port.IsOpen)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        public static string[] scanPorts()
        {
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// Communication with CY FW
        /// </summary>
        public byte[] CY_Dll_SndWithRcv(byte[] snd_message, int expectedResponseLen)
        {
            int loopCounter = 0;

            try
            {
                // Up to three attempts; each one sends the whole message again and stops at the
                // first reply that passes found, so a long enough reply on the second try returns
                // without a third.
                while (loopCounter < 3) 
                {
                    byte[] ret = cyVCP.SendAndReceive(snd_message, expectedResponseLen);                   
                    loopCounter++;

                    if (found(ret.Length))
                    {
                        return ret;
                    }
                    else
                    {
                        if (loopCounter <= 3)
                        {
                            logger.Error("Not Received Response - try: " + loopCounter);
                        }
                        continue;
                    }
                }
                // Reached only after all three replies were too short; the caller gets null, which
                // the send methods treat as a failed exchange.
                logger.Error("Please check if instrument is connected to selected port!");
                MessageBox.Show(Resources.LabelCheckInstrumentConnected + "\n" + Resources.LabelTimeout,
                                        Resources.LabelWarning);
                return null;
            }
            catch (Exception ex)
            {
                logger.Error("Ex - Please check if instrument is connected to selected port!");
                MessageBox.Show(Resources.LabelCheckInstrumentConnected + "\n" + ex.Message,
                                        Resources.LabelWarning);
                return null;
            }
        }

        /// <summary>
        /// Sends a command, waits 50 ms, sends a second request for the reply, waits 20 ms, then
        /// collects bytes until a CR followed by LF; the returned array includes both terminators.
        /// </summary>
        public byte[] CY_SndWithRcv(byte[] snd_message, byte[] read_response)
        {
            try
            {
                if (IsPortOpen())
                {
                    pat_port.Write(snd_message, 0, snd_message.Length);

                    Thread.Sleep(50);

                    pat_port.Write(read_response, 0, read_response.Length);

                    Thread.Sleep(20);

                    int i = 0;
                    List<byte> ret = new List<byte>();

                    int z = 0;
                    // z starts at 0, so an LF at the very start of a reply cannot end the loop;
                    // ending needs byte 13 immediately followed by byte 10.
                    for (i = 0; i < timeout; ++i)
                    {
                        if (pat_port.BytesToRead > 0)
                        {
                            int last = z;
                            z = pat_port.ReadByte();

                            ret.Add((byte)z);

                            if (last == 13 && z == 10)
                            {
                                break;
                            }

                        }
                        else
                        {
                            // An empty input buffer costs one iteration and 1 ms, which is what
                            // bounds the wait when the instrument stays silent.
                            Thread.Sleep(1);
                        }
                    }

                    byte[] buffer = ret.ToArray();

                    if (found(buffer.Length))
                    {
                        return buffer;
                    }
                    else
                    {
                        // Reads and drops whatever is still waiting so that leftover bytes are not
                        // taken as the start of the next reply.
                        int lenght = pat_port.BytesToRead;

                        byte[] ba = new byte[lenght];

                        pat_port.Read(ba, 0, lenght);

                        MessageBox.Show(Resources.LabelCheckInstrumentConnected + "\n" + Resources.LabelTimeout,
                                        Resources.LabelWarning);
                        logger.Error("Please check if instrument is connected to selected port!");
                        return null;
                    }
                }
                else
                {
                    logger.Error("Port Closed");
                    MessageBox.Show(Resources.LabelPortClosed, Resources.LabelWarning);
                    return null;
                }
            }
            catch (Exception ex)
            {
                logger.Error("Ex - Please check if instrument is connected to selected port!");
                MessageBox.Show(Resources.LabelCheckInstrumentConnected + "\n" + ex.Message,
                                    Resources.LabelWarning);
                return null;
            }
        }

        /// <summary>
        /// Same write-then-poll exchange as CY_SndWithRcv but with a single write: the message, a
        /// 50 ms pause, then bytes up to and including the first CR LF pair, accepted only if found
        /// passes their count.
        /// </summary>
        public byte[] sndWithRcv(byte[] snd_message)
        {
            try
            {
                if (IsPortOpen())
                {
                    pat_port.Write(snd_message, 0, snd_message.Length);

                    Thread.Sleep(50);

                    int i = 0;
                    List<byte> ret = new List<byte>();

                    int z = 0;
                    for (i = 0; i < timeout; ++i)
                    {
                        if (pat_port.BytesToRead > 0)
                        {
                            int last = z;
                            z = pat_port.ReadByte();

                            ret.Add((byte)z);

                            if (last == 13 && z == 10)
                            {
                                break;
                            }

                        }
                        else
                        {
                            Thread.Sleep(1);
                        }
                    }

                    byte[] buffer = ret.ToArray();

                    if (found(buffer.Length))
                    {
                        return buffer;
                    }
                    else
                    {
                        int lenght = pat_port.BytesToRead;
                        byte[] ba = new byte[lenght];
                        pat_port.Read(ba, 0, lenght);
                        MessageBox.Show(Resources.LabelCheckInstrumentConnected + "\n" + Resources.LabelTimeout,
                                        Resources.LabelWarning);
                        logger.Error("lease check if instrument is connected to selected port!");
                        return null;
                    }
                }
                else
                {
                    MessageBox.Show(Resources.LabelPortClosed, Resources.LabelWarning);
                    MessageBox.Show("Port Closed", "Warning");
                    return null;
                }
            }
            catch (Exception ex)
            {               
                logger.Error("Ex - Please check if instrument is connected to selected port!");
                MessageBox.Show(Resources.LabelCheckInstrumentConnected + "\n" + ex.Message,
                                    Resources.LabelWarning);
                return null;
            }
        }

        /// <summary>
        /// The one length rule shared by every receive path: a reply counts as received only with
        /// more than 27 bytes, so 27 bytes fails and 28 passes.
        /// </summary>
        bool found(int val)
        {
            return val > 27;
        }

        /// <summary>
        /// Parses received_data into rcv according to next_message and returns true only if
        /// rcv.IsOk holds, its address bytes equal those of snd element by element, and its data
        /// type equals that of snd.
        /// </summary>
        public bool DataReceived(byte[] received_data)
        {
            bool response = false;

            if (next_message == Packet.PacketType.Read)
            {
                rcv = new ReadResponseMsg(received_data);
            }
            else if (next_message == Packet.PacketType.Write)
            {
                rcv = new WriteResponseMsg(received_data);
            }
            else
            {
                // Leaves rcv unchanged for any next_message other than Read or Write.
                return response;
            }


            if (rcv.IsOk())
            {
                var addrs_ok = (snd.GetAddress()).SequenceEqual(rcv.GetAddress());
                var data_ok = (snd.GetDataType() == rcv.GetDataType());

                if (addrs_ok & data_ok)
                {
                    response = true;
                }
            }
            else
            {
                response = false;
            }

            return response;

        }

        /// <summary>
        /// Sending Message and wayting for response
        /// </summary>
        private bool CY_SendAndReceive(int expectedResponseLen)
        {

            if (IsPortOpen())
            {
                //snd
                var sendHex = snd.GetBytes();
                string i2c_write_string = "#WriteI2C 22 #L ";
                // The write command is the ASCII text "#WriteI2C 22 #L ", the message length in
                // hex, " #p", then the raw message bytes; a 26-byte message gives "1A". "X2" only
                // sets a minimum width, so lengths above 255 give three or more digits, and the
                // read command below carries expectedResponseLen the same way.
                string i2_write_length = sendHex.Length.ToString("X2");
                string i2c_write_string_end = " #p";

                byte[] command_to_send = Encoding.ASCII.GetBytes(i2c_write_string + i2_write_length + i2c_write_string_end);
                byte[] compleat_send_byte = new byte[command_to_send.Length + sendHex.Length];
                System.Buffer.BlockCopy(command_to_send, 0, compleat_send_byte, 0, command_to_send.Length);
                System.Buffer.BlockCopy(sendHex, 0, compleat_send_byte, command_to_send.Length, sendHex.Length);

                //rsp
                string i2c_read_string = "#ReadI2C 22 #L ";
                string i2c_read_length = expectedResponseLen.ToString("X2");
                string i2c_read_string_end = " #p";

                byte[] byte_to_read = Encoding.ASCII.GetBytes(i2c_read_string + i2c_read_length + i2c_read_string_end);

                byte[] recData = CY_SndWithRcv(compleat_send_byte, byte_to_read);

                if (recData != null)
                {
                    if (DataReceived(recData))
                    {
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("RX Packet incorrect!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                        // After a reply fails the check, both buffers are cleared so later
                        // exchanges start from an empty port.
                        pat_port.DiscardInBuffer();
                        pat_port.DiscardOutBuffer();
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Port is not open!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }
        }


        /// <summary>
        /// Passes the raw snd bytes straight to CY_Dll_SndWithRcv with no text framing and no
        /// IsPortOpen check, then validates the reply through DataReceived.
        /// </summary>
        public bool CY_SendAndReceiveCyVcp(int expectedResponseLen)
        {
            //snd
            var sendHex = snd.GetBytes();
            byte[] recData = CY_Dll_SndWithRcv(sendHex, expectedResponseLen);

            if (recData != null)
            {
                if (DataReceived(recData))
                {
                    return true;
                }
                else
                {
                    MessageBox.Show("RX Packet incorrect!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// responseLen is used only on the IS_CY path; the serial path ends its read at CR LF
        /// instead. Either way the call sleeps 50 ms after the exchange, whatever the result, so
        /// back-to-back calls are spaced by at least that much.
        /// </summary>
        public bool SendAndReceive(int responseLen)
        {
            bool ret = false;
            if (IS_CY)
            {
                ret = CY_SendAndReceiveCyVcp(responseLen);
                Thread.Sleep(50);
            }
            else
            {
                ret = FTDI_SendAndReceive();
                Thread.Sleep(50);
            }


            return ret;
        }


        /// <summary>
        /// Sending Message and waiting for response
        /// </summary>
        private bool FTDI_SendAndReceive()
        {
            // Serial counterpart of CY_SendAndReceiveCyVcp: checks the port, sends snd, and
            // validates the CR LF terminated reply through DataReceived.
            if (IsPortOpen())
            {
                var send = snd.GetBytes();
                byte[] recData = sndWithRcv(send);

                if (recData != null)
                {
                    if (DataReceived(recData))
                    {
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("RX Packet incorrect!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Port is not open!", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }
        }
    }

}
