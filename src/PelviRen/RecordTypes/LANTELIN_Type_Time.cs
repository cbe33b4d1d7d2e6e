/*
 * Decodes a three-byte time of day into "hh:mm:ss", taking the first byte as seconds, the second
 * as minutes and the third as hours. Only the byte-array overload is implemented.
 */
using System;
using System.Collections;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Time : IfRecordType
    {
        private int len = 3;
        private uint mask1 = 0xFF;
        private uint mask2 = 0xFF00;
        private uint mask3 = 0xFF0000;
        /// <summary>
        /// Holds the last decoded value; hour, minute and second all read from it, so it must be
        /// set before they are used.
        /// </summary>
        private UInt32 date;
        int hour { get => (UInt16)((date & mask3) >> 16); }
        int minute { get => (UInt16)((date & mask2) >> 8); }
        int second { get => (int)(date & mask1); }
        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            // The buffer is one byte longer than the data so that ToUInt32 has four bytes, and the
            // top byte stays zero. Example: bytes 30, 15, 9 give "09:15:30" on little-endian
            // hardware.
            byte[] buffer = new byte[len + 1];
            for (int i = 0; i < len; i++)
            {
                buffer[i] = data[position + i];
            }
            date = BitConverter.ToUInt32(buffer, 0);

            string h = hour.ToString("00");
            string m = minute.ToString("00");
            string s = second.ToString("00");
            return h + ":" + m + ":" + s;
        }

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }
    }
}
