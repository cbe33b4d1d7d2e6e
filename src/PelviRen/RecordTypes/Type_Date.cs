/*
 * Decodes a 16-bit packed date read from a BitArray into "d.m.yyyy", without leading zeros on day
 * or month. The day sits in bits 0-4, the month in bits 5-8 and a year offset from 2000 in bits
 * 9-15. Only the BitArray overload is implemented.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class Type_Date : IfRecordType
    {
        private int len = 16;
        private ushort mask1 = 0b0000_0000_0001_1111;
        private ushort mask2 = 0b0000_0001_1110_0000;
        private ushort mask3 = 0b1111_1110_0000_0000;
        private ushort date;
        private int day { get => (ushort)(date & mask1); set => date = (ushort)((date & ~mask1) | value); }
        private int month { get => (ushort)((date & mask2) >> 5); set => date = (ushort)((date & ~mask2) | value << 5); }
        private int year { get => (ushort)((date & mask3) >> 9); set => date = (ushort)((date & ~mask3) | value << 9); }
        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            BitArray buffer = new BitArray(len);

            for (int i = 0; i < len; i++)
            {
                buffer[i] = data[position + i];
            }
            byte[] buffer1 = new byte[2];
            // BitArray.CopyTo puts bit 0 into the low bit of the first byte, and ToUInt16 reads
            // that byte as the low byte on little-endian hardware. Example: day 15 and month 6
            // give 15 plus 6 shifted left by 5, which is 207 in the low nine bits, and the output
            // starts "15.6.".
            buffer.CopyTo(buffer1, 0);
            date = BitConverter.ToUInt16(buffer1, 0);

            int d = day;
            int m = month;
            int y = year + 2000;
            return d.ToString() + "." + m.ToString() + "."+ y.ToString();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
