using System;
using System.Text;

namespace PelviRen.Formating
{
    /// <summary>
    /// Codes and hex conversion of the instrument's link protocol. Every binary value travels as
    /// ASCII hex: each byte as two upper-case digits, high nibble first, bytes in the order
    /// BitConverter gives them.
    /// </summary>
    public class Packet
    {
        /// <summary>
        /// The Int16 code of the type field. Bit 15 marks a stored value.
        /// </summary>
        public enum DataType
        {
            Float = 1,
            Date = 2,
            Time = 3,
            Firmware = 4,
            Serial = 5,
            TotalRecNum = 6,
            RAW = 7
        }

        public enum PacketType
        {
            Read,
            Write
        }

        /// <summary>
        /// Bytes to hex text, e.g. { 0x1A, 0x40 } gives "1A40".
        /// </summary>
        public static byte[] HexNiblleToAsciiByte(byte[] data)
        {
            return Encoding.ASCII.GetBytes(Convert.ToHexString(data));
        }

        /// <summary>
        /// Hex text back to bytes, e.g. "1A40" gives { 0x1A, 0x40 }. Text that is not hex, or of
        /// odd length, throws FormatException.
        /// </summary>
        public static byte[] AsciiByteToHexNibble(byte[] data)
        {
            return Convert.FromHexString(Encoding.ASCII.GetString(data));
        }
    }
}
