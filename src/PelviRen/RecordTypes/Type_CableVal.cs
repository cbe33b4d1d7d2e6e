/*
 * Reads two bits from a BitArray, the first as the low bit, and names the result: 0 gives "GOOD",
 * 1 gives "OPEN", 2 gives "SHORT" and 3 gives an empty string. Only the BitArray overload is
 * implemented; the byte-array one throws.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class Type_CableVal : IfRecordType
    {
        public int len = 2;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            ushort res = 0;

            for (int i = 0; i < len; i++)
            {
                // Bit i of the value comes from data[position + i], so bits are taken least
                // significant first.
                if (data[i + position])
                {
                    res |= (ushort)(1 << i);
                }
            }
            if (res == 0)
            {
                return "GOOD";
            }
            else if (res == 1)
            {
                return "OPEN";
            }
            else if (res == 2)
            {
                return "SHORT";
            }
            return "";
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
