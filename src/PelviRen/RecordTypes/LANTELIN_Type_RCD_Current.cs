/*
 * Maps a one-byte RCD current code to its number as text, without a unit. Codes 0 to 8 follow the
 * Type enum, from "6" up to "1000", and code 8 gives "var". Other bytes return "NA". Only the
 * byte-array overload is implemented.
 */
using System;
using System.Collections;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_RCD_Current : IfRecordType
    {
        /// <summary>
        /// The enum's member order is the wire encoding, so inserting a member in the middle would
        /// shift every later code in the switch below.
        /// </summary>
        public enum Type { OPT_6, OPT_10, OPT_30, OPT_100, OPT_300, OPT_500, OPT_650, OPT_1000, OPT_Var }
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
                    str = "6";
                    break;
                case 0x01:
                    str = "10";
                    break;
                case 0x02:
                    str = "30";
                    break;
                case 0x03:
                    str = "100";
                    break;
                case 0x04:
                    str = "300";
                    break;
                case 0x05:
                    str = "500";
                    break;
                case 0x06:
                    str = "650";
                    break;
                case 0x07:
                    str = "1000";
                    break;
                case 0x08:
                    str = "var";
                    break;
            }

            return str;
        }
    }
}
