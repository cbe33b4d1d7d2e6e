/*
 * Names the system type from the low three bits of one byte, where a single bit is expected to be
 * set: 1 gives "TN/TT", 2 gives "IT" and 4 gives "LV".
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Volt_Sys : IfRecordType
    {
        public enum Type { OPT_1 = 0b001, OPT_2 = 0b010, OPT_4 = 0b100 }
        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            string str = "NA";
            byte mask = 0b0000_0111;

            // Bits 3-7 are ignored. A value with no flag or more than one flag among the low bits,
            // such as 0 or 3, returns "NA".
            switch ((uint)data[position]&(uint)mask)
            {           
                case 0b001:
                    str = "TN/TT";
                    break;
                case 0b010:
                    str = "IT";
                    break;
                case 0b100:
                    str = "LV";
                    break;
            }

            return str;
        }
    }
}
