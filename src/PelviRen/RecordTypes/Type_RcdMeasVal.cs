/*
 * Reads nine bits from a BitArray, least significant first, and prints them as a whole number from
 * 0 to 511 with no scaling or sign. Only the BitArray overload is implemented; the byte-array one
 * throws.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class Type_RcdMeasVal : IfRecordType
    {
        public int len = 9;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            UInt16 sub = 0;

            for (int i = 0; i < len; i++)
            {
                if (data[i + position])
                {
                    sub |= (ushort)(1 << i);
                }
            }
            return sub.ToString();

        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
