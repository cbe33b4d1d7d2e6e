/*
 * Maps a one-byte ULimit code to its number as text: 0 gives "50" and 1 gives "25", following the
 * Type enum. Any other byte returns "NA". Only the byte-array overload is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_RCD_ULimit : IfRecordType
    {
        public enum Type { OPT_50, OPT_25 }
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
                    str = "25";
                    break;
            }

            return str;
        }
    }
}
