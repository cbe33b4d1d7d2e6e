/*
 * Prints the single byte at position as a decimal number from 0 to 255; the BitArray overload
 * throws NotImplementedException.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Uint8 : IfRecordType
    {
        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            return data[position].ToString();
        }
    }
}
