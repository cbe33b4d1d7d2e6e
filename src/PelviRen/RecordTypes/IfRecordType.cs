/*
 * Declares how a record type renders data from a position in a bit array or byte array as a
 * string, given min and max values.
 */
using PelviRen.Models;
using PelviRen.RecordTypes;
using System;
using System.Collections;

namespace PelviRen.RecordTypes
{
    internal interface IfRecordType
    {
        string ToStringRealData(BitArray data, int position, String min, String max);

        string ToStringRealData(byte[] data, int position, String min, String max,
            String param);

    }
}
