/*
 * Decodes the RCD type from bits 1-7 of a byte whose bit 0 holds the polarity read by
 * LANTELIN_Type_RCD_Polarity. The last argument selects the table. The exact string "True" uses
 * the finer SepRcdType table with twelve codes. Any other value uses the Type table with eight
 * codes, where A and F share a label and so do B and B+. Codes beyond the chosen table return
 * "NA". Only the byte-array overload is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;


namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_RCD_Type : IfRecordType
    {
        public enum Type { OPT_ACG, OPT_ACS, OPT_AFG, OPT_AFS, OPT_BBG, OPT_BBS, OPT_EVG, OPT_EVS }
        /// <summary>
        /// Member order is the code after the shift. Each type comes as a G and an S pair, so in
        /// both tables even codes end in G and odd codes in S. The exception is the EVSE pair,
        /// which prints the same label for both.
        /// </summary>
        public enum SepRcdType { OPT_ACG, OPT_ACS, OPT_AG, OPT_AS, OPT_FG, OPT_FS, OPT_BG, OPT_BS, OPT_BPG, OPT_BPS, OPT_EVG, OPT_EVS }
        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string sepRcdType)
        {
            byte mask = 0b11111110;
            // Shifting right by one drops the polarity bit. Example: 0x0B is 0b1011, giving val 5
            // with polarity bit 1; with "True" it prints "F S", and otherwise "B,B+ S".
            uint val = ((uint)data[position] & (uint)mask)>>1;

            string str = "NA";

            // This is a string comparison, so the caller must pass exactly "True"; "true" selects
            // the combined table.
            if(sepRcdType == "True")
            {
                switch (val)
                {
                    case 0x00:
                        str = "AC G";
                        break;
                    case 0x01:
                        str = "AC S";
                        break;
                    case 0x02:
                        str = "A G";
                        break;
                    case 0x03:
                        str = "A S";
                        break;
                    case 0x04:
                        str = "F G";
                        break;
                    case 0x05:
                        str = "F S";
                        break;
                    case 0x06:
                        str = "B G";
                        break;
                    case 0x07:
                        str = "B S";
                        break;
                    case 0x08:
                        str = "B+ G";
                        break;
                    case 0x09:
                        str = "B+ S";
                        break;
                    case 0x0A:
                        str = "EVSE";
                        break;
                    case 0x0B:
                        str = "EVSE";
                        break;
                }
            }
            else
            {
                switch (val)
                {
                    case 0x00:
                        str = "AC G";
                        break;
                    case 0x01:
                        str = "AC S";
                        break;
                    case 0x02:
                        str = "A,F G";
                        break;
                    case 0x03:
                        str = "A,F S";
                        break;
                    case 0x04:
                        str = "B,B+ G";
                        break;
                    case 0x05:
                        str = "B,B+ S";
                        break;
                    case 0x06:
                        str = "EVSE";
                        break;
                    case 0x07:
                        str = "EVSE";
                        break;
                }
            }

            return str;
        }
    }
}
