/*
 * Prints the two bytes at position as an unsigned 16-bit decimal number, read in the platform's
 * byte order (low byte first on little-endian hardware). Only the byte-array overload is
 * implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Uint16 : IfRecordType
    {
        public int len = 2;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            return BitConverter.ToUInt16(data, position).ToString();
        }
    }
}
