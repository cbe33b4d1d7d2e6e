/*
 * Prints a 16-bit count from the first two bytes, preceded by ">" when the third byte is 1. Only
 * the byte-array overload is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Uint16_G : IfRecordType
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
                b = ">";
            }
            else if (thrbyte == 0)
            {
                b = "";
            }

            // A third byte other than 0 or 1 keeps the "NA" prefix, so a count of 500 prints as
            // "NA500".
            return b + res.ToString();
        }
    }
}
