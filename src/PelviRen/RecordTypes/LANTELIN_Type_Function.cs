/*
 * Turns a one-byte measurement function code into a label, using one of two label sets chosen by
 * the last argument. When that argument equals "DI", the impedance and EV codes use that variant's
 * names; any other value, including null, uses the default names. Codes not listed in the chosen
 * switch return "NA". The BitArray overload throws NotImplementedException.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    internal class LANTELIN_Type_Function : IfRecordType
    {
        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string isCustomModel)
        {
            string str = "NA";
            // The string comparison is exact and case-sensitive, so "di" falls through to the
            // default labels.
            if (isCustomModel == "DI")
            {
                // Codes 0x7F to 0x81, 0x84 and 0x85 read the same in both tables; only 0x82, 0x83
                // and 0x87 differ. Code 0x86 is absent from both, so it returns "NA".
                switch (data[position])
                {

                    case 0x7F:
                        str = "Earth resistance";
                        break;
                    case 0x80:
                        str = "Continuity";
                        break;
                    case 0x81:
                        str = "R insulation";
                        break;
                    case 0x82:
                        str = "Loop/Line – High";
                        break;
                    case 0x83:
                        str = "Loop – Low Non-Trip";
                        break;
                    case 0x84:
                        str = "RCD";
                        break;
                    case 0x85:
                        str = "Voltage";
                        break;
                    case 0x87:
                        str = "EV Auto RCD Testing";
                        break;
                }
            }
            else
            {
                // This is the default table: for example, 0x82 gives "Line impedance" here but
                // "Loop/Line – High" in the DI table.
                switch (data[position])
                {

                    case 0x7F:
                        str = "Earth resistance";
                        break;
                    case 0x80:
                        str = "Continuity";
                        break;
                    case 0x81:
                        str = "R insulation";
                        break;
                    case 0x82:
                        str = "Line impedance";
                        break;
                    case 0x83:
                        str = "Loop impedance";
                        break;
                    case 0x84:
                        str = "RCD";
                        break;
                    case 0x85:
                        str = "Voltage";
                        break;
                    case 0x87:
                        str = "EV RCD";
                        break;
                }

            }            
            return str;
        }
    }
}
