/*
 * Formats a three-byte scaled reading as text. The first two bytes give an unsigned 16-bit count.
 * The third byte carries a decimal exponent in bits 0-1, a greater-than flag in bit 7 and a unit
 * prefix code in bits 6-5. Only the byte-array overload works; the BitArray overload throws
 * NotImplementedException.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Float16_U : IfRecordType
    {
        public int len = 3;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            // Read in the platform's byte order, which is little-endian on usual hardware, so the
            // low byte comes first.
            ushort res = BitConverter.ToUInt16(data, position);
            byte thrbyte = data[position + 2];

            uint exp = 0;
            byte maskexp = 0b00000011;   
            exp = (uint)thrbyte & (uint)maskexp;

            uint pos = 0;
            byte maskpos = 0b10000000;
            pos = ((uint)thrbyte & (uint)maskpos)>>7;

            string b = "NA";
            string unit = "NA";

            byte maskpref = 0b01100000;
            uint pref = ((uint)thrbyte & (uint)maskpref)>>5;

            // Multiplies by 10 once per exponent step, so exp 0 to 3 gives a divisor of 1, 10, 100
            // or 1000.
            int divisor = 1;
            for(int j=0;j<exp;j++)
            {
                divisor *= 10;
            }

            if (pos==1)
            {
                b=">";
            }
            else if (pos == 0)
            {
                b = "";
            }

            // Prefix codes 0b01 (no unit prefix) and 0b00 append nothing.
            if (pref == 0b01)
            {
                unit = "";
            }
            else if (pref == 0b10)
            {
                unit = "k";
            }
            else if (pref == 0b11)
            {
                unit = "M";
            }
            else
            {
                unit = "";
            }

            float fl = (float)res / (float)divisor;

            // The exponent also sets the number of decimals. Example: bytes 0x39 0x30 0x82 give
            // count 12345, exp 2, flag 1 and prefix 00, so 123.45 prints as ">123.45". ToString
            // uses the current culture's decimal separator.
            return b + fl.ToString("F" + exp.ToString()) + unit;
        }
    }
}
