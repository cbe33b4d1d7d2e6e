/*
 * Maps a one-byte line subfunction code to a label: 0 gives "Line", 1 gives "Voltage drop" and
 * 0x41 gives "Line LV", matching the Type enum. Other bytes return "NA". Only the byte-array
 * overload is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_LineSubfunction : IfRecordType
    {
        /// <summary>
        /// OPT_LINELV is fixed at 0x41, so codes 2 to 0x40 have no label.
        /// </summary>
        public enum Type { OPT_LINE, OPT_VOLTDROP, OPT_LINELV = 0x41 }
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
                    str = "Line";
                    break;
                case 0x01:
                    str = "Voltage drop";
                    break;
                case 0x41:
                    str = "Line LV";
                    break;
            }

            return str;
        }

    }
}
