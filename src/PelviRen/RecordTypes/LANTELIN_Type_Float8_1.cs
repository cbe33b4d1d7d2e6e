/*
 * Formats one byte as tenths with one decimal, so 57 prints as "5.7" and 255 as "25.5"; only the
 * byte-array overload is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Float8_1 : IfRecordType
    {
        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            return ((float)data[position] / 10).ToString("F1");
        }
    }
}
