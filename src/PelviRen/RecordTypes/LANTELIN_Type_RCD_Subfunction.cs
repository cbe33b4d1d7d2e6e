/*
 * Maps a one-byte RCD subfunction code to a label. Code 2 is shown as "Auto1" when the last
 * argument is "DI" and as "Auto" otherwise. Codes missing from the switch, including 4, return
 * "NA". Only the byte-array overload is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_RCD_Subfunction : IfRecordType
    {
        /// <summary>
        /// OPT_RCDAUTO2 is pinned to 5 and OPT_RCDUCLV to 0x43, matching the switch cases; no enum
        /// member takes the value 4.
        /// </summary>
        public enum Type { OPT_RCDTIME, OPT_RCDRAMP, OPT_RCDAUTO, OPT_RCDUC, OPT_RCDAUTO2 = 0x05, OPT_RCDUCLV = 0x43 }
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
                    str = "Time";
                    break;
                case 0x01:
                    str = "Ramp";
                    break;
                case 0x02:
                    if (param == "DI")
                    {
                        str = "Auto1";
                    }
                    else
                    {
                        str = "Auto";
                    }
                    break;
                case 0x03:
                    str = "Uc";
                    break;
                case 0x43:
                    str = "Uc LV";
                    break;
                case 0x05:
                    str = "Auto2";
                    break;
                // Code 4 is listed but sets nothing, so it keeps the "NA" default.
                case 0x04:
                    break;
            }

            return str;
        }
    }
}
