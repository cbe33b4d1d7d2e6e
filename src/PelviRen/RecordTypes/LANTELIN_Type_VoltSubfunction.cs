/*
 * Maps a one-byte VoltSubfunction code to a label: 0 gives "Auto", 1 gives "1P" and 2 gives "3P",
 * in the order of the Type enum. Any other byte returns "NA". Only the byte-array overload is
 * implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_VoltSubfunction : IfRecordType
    {
        public enum Type { OPT_VOLTAUTO, OPT_VOLT1P, OPT_VOLT3P }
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
                    str = "Auto";
                    break;
                case 0x01:
                    str = "1P";
                    break;
                case 0x02:
                    str = "3P";
                    break;
            }

            return str;
        }
    }
}
