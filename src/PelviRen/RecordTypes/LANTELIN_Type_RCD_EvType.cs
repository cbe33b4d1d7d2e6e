/*
 * Three decoders read the same one-byte code from 0 to 3. Codes 0 and 2 are the MD kind and 1 and
 * 3 the PD kind; 0 and 1 are 30 mA AC and 2 and 3 are 6 mA DC. LANTELIN_Type_RCD_EvType prints
 * both parts, the Auto variant prints only the kind and the LoopRs variant prints only the
 * current. Each returns "NA" for codes above 3 and throws NotImplementedException from its
 * BitArray overload.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_RCD_EvType : IfRecordType
    {
        /// <summary>
        /// Member order is the byte value: 0 is RDC-MD 30mA AC, running through to 3, which is
        /// RDC-PD 6mA DC.
        /// </summary>
        public enum Type { OPT_RDCMD30mAAC, OPT_RDCPD30mAAC, OPT_RDCMD6mADC, OPT_RDCPD6mADC}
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
                    str = "RDC-MD 30mA AC";
                    break;
                case 0x01:
                    str = "RDC-PD 30mA AC";
                    break;
                case 0x02:
                    str = "RDC-MD 6mA DC";
                    break;
                case 0x03:
                    str = "RDC-PD 6mA DC";
                    break;
            }

            return str;
        }
    }

    /// <summary>
    /// Same codes as LANTELIN_Type_RCD_EvType, but only the MD/PD kind is shown; 0 and 2, and 1 and 3,
    /// print the same.
    /// </summary>
    class LANTELIN_Type_RCD_EvTypeAuto : IfRecordType
    {
        public enum Type { OPT_RDCMD30mAAC, OPT_RDCPD30mAAC, OPT_RDCMD6mADC, OPT_RDCPD6mADC }
        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            string str = "NA";

            // Odd codes give "RDC-PD" and even codes give "RDC-MD", so only the low bit of the
            // code decides the label.
            switch (data[position])
            {

                case 0x00:
                    str = "RDC-MD";
                    break;
                case 0x01:
                    str = "RDC-PD";
                    break;
                case 0x02:
                    str = "RDC-MD";
                    break;
                case 0x03:
                    str = "RDC-PD";
                    break;
            }

            return str;
        }
    }
    /// <summary>
    /// Shows only the current and supply part of the code, so 0 and 1 both print "30mA AC" and 2
    /// and 3 both print "6mA DC".
    /// </summary>
    class LANTELIN_Type_RCD_EvTypeLoopRs : IfRecordType
    {
        public enum Type { OPT_RDCMD30mAAC, OPT_RDCPD30mAAC, OPT_RDCMD6mADC, OPT_RDCPD6mADC }
        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            string str = "NA";

            // The MD/PD part of the code is dropped here; LANTELIN_Type_RCD_EvTypeAuto prints that
            // part of the same byte.
            switch (data[position])
            {

                case 0x00:
                    str = "30mA AC";
                    break;
                case 0x01:
                    str = "30mA AC";
                    break;
                case 0x02:
                    str = "6mA DC";
                    break;
                case 0x03:
                    str = "6mA DC";
                    break;
            }

            return str;
        }
    }
}
