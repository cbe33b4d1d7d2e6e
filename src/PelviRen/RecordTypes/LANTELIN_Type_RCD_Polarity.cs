/*
 * Reads the polarity from bit 0 of a byte that it shares with the RCD type field, printing "pos"
 * for 0 and "neg" for 1. Only the byte-array overload is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_RCD_Polarity : IfRecordType
    {
        public enum Type { POS, NEG }
        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            // The upper bits carry the RCD type (see LANTELIN_Type_RCD_Type), so they are masked off
            // here.
            byte mask = 0b00000001;
            uint val = (uint)data[position] & (uint)mask;

            string str = "NA";

            // After the mask, val can only be 0 or 1, so one of the two labels is always returned
            // and "NA" never is.
            switch (val)
            {

                case 0x00:
                    str = "pos";
                    break;
                case 0x01:
                    str = "neg";
                    break;
            }

            return str;
        }
    }
}
