/*
 * Maps a one-byte line or loop subfunction code to its label. Codes 0 to 4 follow the order of the
 * Type enum and 0x41 matches OPT_LINELV; any other byte returns "NA". Only the byte-array overload
 * is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_LineLoopSubfunction : IfRecordType
    {
        /// <summary>
        /// Enum values mirror the switch cases below; OPT_LINELV is pinned to 0x41 rather than
        /// following on from 4.
        /// </summary>
        public enum Type { OPT_LINE1P, OPT_LINE3P, OPT_LOOP1P, OPT_LOOP3P, OPT_VOLTDROP, OPT_LINELV = 0x41 }
        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            string str = "NA";

            switch (data[position])
            {

                case 0x00:
                    str = "Line 1P";
                    break;
                case 0x01:
                    str = "Line 3P";
                    break;
                case 0x02:
                    str = "Ze/Zs 1P";
                    break;
                case 0x03:
                    str = "Ze 3P";
                    break;
                case 0x04:
                    str = "V Drop";
                    break;
                case 0x41:
                    str = "Line LV";
                    break;
            }

            return str;
        }
    }
}
