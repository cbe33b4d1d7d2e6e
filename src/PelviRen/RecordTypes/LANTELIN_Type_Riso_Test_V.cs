/*
 * Maps a one-byte code to a number as text: codes 0 to 4 follow the ISOMODE members of Type and
 * give "50", "100", "250", "500" and "1000". Any other byte returns "NA". Only the byte-array
 * overload is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Riso_Test_V : IfRecordType
    {
        /// <summary>
        /// Member order is the wire code used by the switch below.
        /// </summary>
        public enum Type { OPT_ISOMODE50, OPT_ISOMODE100, OPT_ISOMODE250, OPT_ISOMODE500, OPT_ISOMODE1000 }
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
                    str = "50";
                    break;
                case 0x01:
                    str = "100";
                    break;
                case 0x02:
                    str = "250";
                    break;
                case 0x03:
                    str = "500";
                    break;
                case 0x04:
                    str = "1000";
                    break;
            }

            return str;
        }
    }
}
