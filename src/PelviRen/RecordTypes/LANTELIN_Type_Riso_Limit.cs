/*
 * Formats a 16-bit value counted in hundredths. Values of 1 and above are cut to a whole number;
 * smaller ones keep two decimals. For example, 250 prints "2" and 75 prints "0.75". Only the
 * byte-array overload is implemented.
 */
using System;
using System.Collections;


using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Riso_Limit : IfRecordType
    {
        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            float res = (float)BitConverter.ToUInt16(data, position)/100;
            if (res >= 1)
            {
                return ((int)res).ToString();
            }
            
            return res.ToString("F2");
        }
    }
}
