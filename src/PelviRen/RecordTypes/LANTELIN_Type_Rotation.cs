/*
 * Maps a rotation code to a label: 0 prints "---", 1 prints "1-2-3", 2 prints "3-2-1" and any
 * other value prints "NA". Only the byte-array overload is implemented.
 */
using System;
using System.Collections;

using PelviRen.RecordTypes;


namespace PelviRen.RecordTypes
{
    class LANTELIN_Type_Rotation : IfRecordType
    {
        public enum Type { OPT_0, OPT_1, OPT_2 }
        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            throw new NotImplementedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            // Reads two bytes as an unsigned 16-bit value in the platform's byte order. With the
            // low byte first, a nonzero second byte yields "NA".
            UInt16 res = BitConverter.ToUInt16(data, position);
            string str = "NA";

            switch (res)
            {
                case 0:
                    str = "---";
                    break;
                case 1:
                    str = "1-2-3";
                    break;
                case 2:
                    str = "3-2-1";
                    break;
            }

            return str;
        }
    }
}
