/*
 * Prints a 16-bit count from the first two bytes unless the third byte is 1, in which case only
 * "OL" is returned and the count is ignored. Only the byte-array overload is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Uint16_OL : IfRecordType
    {
        public int len = 3;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            UInt16 res = BitConverter.ToUInt16(data, position);
            byte thrbyte = data[position + 2];
            string b = "NA";

            if (thrbyte == 1)
            {
                b = "OL";
                return b;
            }
            else if (thrbyte == 0)
            {
                b = "";
                return b +  res.ToString();
            }

            // Reached only when the third byte is neither 0 nor 1; the count is then prefixed with
            // "NA".
            return b + res.ToString();
        }
    }
}
