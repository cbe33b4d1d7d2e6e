/*
 * Maps a data type code to the IfType implementation that converts that field, with DataRAW as the
 * fallback for codes the int overload does not list. One overload takes the code as an int, the
 * other takes a Packet.DataType plus a length that only RAW uses.
 */
using PelviRen.Formating;
using System;

namespace PelviRen.DataConversions
{
    class FactoryType
    {

        /// <summary>
        /// Returns null for every input.
        /// </summary>
        private static IfType CreateType(byte[] type)
        {
            return null;
        }

        internal static IfType CreateType(int type)                                 // Create type next to storage increment
        {
            // The mask keeps the low 15 bits, clearing bit 15 and above, giving 0–32767.
            int typeWithoutStorage = type & 0x7fff;
            // The switch tests the full type value, and typeWithoutStorage is used only by the
            // default case: a code with bit 15 set, such as 0x8003, reaches the default and
            // DataRAW receives 3.
            switch (type)
            {
                case (int)Packet.DataType.Float:
                    return new DataFloat();
                case (int)Packet.DataType.Date:
                    return new DataDate();
                case (int)Packet.DataType.Time:
                    return new DataTime();
                case (int)Packet.DataType.Serial:
                    return new DataSerial();
                case (int)Packet.DataType.Firmware:
                    return new DataFirmware();
                case (int)Packet.DataType.TotalRecNum:
                    return new DataTotalRecNum();
                default:
                    // Any unlisted code, including one that names RAW, yields a DataRAW built from
                    // the masked value.
                    return new DataRAW(typeWithoutStorage);
            }
        }

        internal static IfType CreateType(Packet.DataType type, int length)          // Create type from string comparer type (ex. HomePage)
        {
            switch (type)
            {
                case Packet.DataType.Float:
                    return new DataFloat();
                case Packet.DataType.Date:
                    return new DataDate();
                case Packet.DataType.Time:
                    return new DataTime();
                case Packet.DataType.Serial:
                    return new DataSerial();
                case Packet.DataType.Firmware:
                    return new DataFirmware();
                case Packet.DataType.RAW:
                    // Only RAW uses length; the other types carry fixed sizes in their own
                    // classes.
                    return new DataRAW(length);
                case Packet.DataType.TotalRecNum:
                    return new DataTotalRecNum();
            }

            // Reached for any DataType value not listed above, so callers get null rather than a
            // default type.
            return null;
        }
    }
}
