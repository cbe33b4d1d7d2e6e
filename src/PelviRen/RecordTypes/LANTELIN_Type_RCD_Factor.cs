/*
 * Maps a one-byte RCD multiplier code to a label. Codes 0 to 5 follow the Type enum and print
 * "x½", "x1", "x2", "x5", "x10" and "x33"; other bytes return "NA". Only the byte-array overload
 * is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_RCD_Factor : IfRecordType
    {
        public enum Type { OPT_x05, OPT_x1, OPT_x2, OPT_x5, OPT_x10, OPT_x33 }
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
                    // Code 0 uses the Unicode one-half character, so the output is not pure ASCII.
                    str = "x½";
                    break;
                case 0x01:
                    str = "x1";
                    break;
                case 0x02:
                    str = "x2";
                    break;
                case 0x03:
                    str = "x5";
                    break;
                case 0x04:
                    str = "x10";
                    break;
                case 0x05:
                    str = "x33";
                    break;
            }

            return str;
        }
    }
}
