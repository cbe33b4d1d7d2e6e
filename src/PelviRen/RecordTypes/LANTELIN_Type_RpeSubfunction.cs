/*
 * Maps a one-byte Rpe subfunction code to a label: 0 gives "Re" and 1 gives "Ro", matching the
 * order of the Type enum. Any other byte returns "NA". Only the byte-array overload is
 * implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_RpeSubfunction : IfRecordType
    {
        public enum Type { OPT_RPERE, OPT_RPERO }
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
                    str = "Re";
                    break;
                case 0x01:
                    str = "Ro";
                    break;
            }

            return str;
        }
    }
}
