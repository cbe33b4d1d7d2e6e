using System;
using System.Collections;

using PelviRen.RecordTypes;

namespace PelviRen.RecordTypes
{
    /// <summary>
    /// Ignores the data and returns the min argument unchanged, so the caller supplies the text to
    /// show; the byte-array overload throws NotImplementedException.
    /// </summary>
    class Type_GUI : IfRecordType
    {

        public int len = 1;

        public string ToStringRealData(BitArray data, int position, string min, string max)
        {
            return min;
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            throw new NotImplementedException();
        }
    }
}
