/*
 * Decodes logger bytes through FactoryRecordType.Interpret for each record type. It covers
 * three-byte dates and times, two-byte values with a flag byte, function and subfunction names,
 * RCD type and polarity, and two-bit evaluation codes. The param text selects other tables, such
 * as DI, UN or True.
 */
using System.Globalization;
using PelviRen.RecordTypes;
using Xunit;
using static PelviRen.RecordTypes.FactoryRecordType;

namespace PelviRen.Tests
{
    public class RecordTypesTests
    {
        private static string Decode(DataRecType type, byte[] data, string param = "", string min = null)
        {
            // Position is 0, so each array starts with the field itself. min is passed through
            // because the evaluation type takes its bit offset from it.
            return FactoryRecordType.Interpret(type, data, 0, min, null, param);
        }

        [Fact]
        public void DatesAndTimesReadTheirThreeBytes()
        {
            // Date: year since 1970, month, day; time: seconds, minutes, hours.
            Assert.Equal("05/03/2024", Decode(DataRecType.LANTELIN_DATE, new byte[] { 54, 3, 5 }));
            // 54 + 1970 gives 2024, printed as day/month/year with two-digit day and month. The
            // time bytes come out reversed as hours:minutes:seconds.
            Assert.Equal("10:05:09", Decode(DataRecType.LANTELIN_TIME, new byte[] { 9, 5, 10 }));
        }

        [Fact]
        public void HalfFloatsCarryTheirUnitPrefixesAndLimitSigns()
        {
            // The decimal point in these results follows the current culture, so it is set to the
            // invariant one.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            // 12345 with decimals, ">", and the unit prefix codes of the flag byte.
            Assert.Equal(">123.45", Decode(DataRecType.LANTELIN_FLOAT16_U, new byte[] { 0x39, 0x30, 0x82 }));
            Assert.Equal("12.345", Decode(DataRecType.LANTELIN_FLOAT16_U, new byte[] { 0x39, 0x30, 0x23 }));
            Assert.Equal("1234.5k", Decode(DataRecType.LANTELIN_FLOAT16_U, new byte[] { 0x39, 0x30, 0x41 }));
            // 1234 with "<" and 3 decimals; 250 with ">" and kilo.
            Assert.Equal("<1.234", Decode(DataRecType.LANTELIN_FLOAT16_X, new byte[] { 0xD2, 0x04, 0x43 }));
            // 0xFA, 0x00 is 250 and 0xD2, 0x04 is 1234. For FLOAT16_NK the value 150 prints as
            // 15.0, keeping its trailing zero.
            Assert.Equal(">250k", Decode(DataRecType.LANTELIN_FLOAT16_X, new byte[] { 0xFA, 0x00, 0xA0 }));
            Assert.Equal(">15.0k", Decode(DataRecType.LANTELIN_FLOAT16_NK, new byte[] { 150, 0, 0xA1 }));
            Assert.Equal("<0.01", Decode(DataRecType.LANTELIN_FLOAT16_012, new byte[] { 1, 0, 0x40 }));
            Assert.Equal("1.234", Decode(DataRecType.LANTELIN_FLOAT16_012, new byte[] { 0xD2, 0x04, 0x01 }));
            // Here a word replaces the number: OL instead of 0xE6 = 230, and DC instead of 0x01F4
            // = 500.
            Assert.Equal("OL", Decode(DataRecType.LANTELIN_UINT16_OL, new byte[] { 0xE6, 0x00, 1 }));
            Assert.Equal("DC", Decode(DataRecType.LANTELIN_FLOAT16_1FR, new byte[] { 0xF4, 0x01, 2 }));
            // RISO_LIMIT reads only two bytes. 50 prints with two decimals, while 150 prints as 1.
            Assert.Equal("0.50", Decode(DataRecType.LANTELIN_RISO_LIMIT, new byte[] { 50, 0 }));
            Assert.Equal("1", Decode(DataRecType.LANTELIN_RISO_LIMIT, new byte[] { 150, 0 }));
        }

        [Fact]
        public void FunctionAndSubfunctionNamesFollowTheCustomModel()
        {
            Assert.Equal("Line impedance", Decode(DataRecType.LANTELIN_FUNCTION, new byte[] { 0x82 }));
            // The same function code 0x82 gives another name with param DI, and a code not in the
            // default table, such as 0x86, gives NA.
            Assert.Equal("Loop/Line – High", Decode(DataRecType.LANTELIN_FUNCTION, new byte[] { 0x82 }, "DI"));
            Assert.Equal("EV Auto RCD Testing", Decode(DataRecType.LANTELIN_FUNCTION, new byte[] { 0x87 }, "DI"));
            Assert.Equal("NA", Decode(DataRecType.LANTELIN_FUNCTION, new byte[] { 0x86 }));

            byte[] one = { 1 };
            Assert.Equal("RCD", Decode(DataRecType.LANTELIN_LOOP_SUBFUNCTION, one));
            // Subfunction tables also change with the model: code 1 of the loop table is RCD by
            // default but Rs for both UN and DI.
            Assert.Equal("Rs", Decode(DataRecType.LANTELIN_LOOP_SUBFUNCTION, one, "UN"));
            Assert.Equal("Rs", Decode(DataRecType.LANTELIN_LOOP_SUBFUNCTION, one, "DI"));
            Assert.Equal("Auto", Decode(DataRecType.LANTELIN_RCD_SUBFUNCTION, new byte[] { 2 }));
            Assert.Equal("Auto1", Decode(DataRecType.LANTELIN_RCD_SUBFUNCTION, new byte[] { 2 }, "DI"));
            Assert.Equal("Line LV", Decode(DataRecType.LANTELIN_LINE_SUBFUNCTION, new byte[] { 0x41 }));
            Assert.Equal("Ze/Zs 1P", Decode(DataRecType.LANTELIN_LINELOOP_SUBFUNCTION, new byte[] { 2 }));
            Assert.Equal("3P", Decode(DataRecType.LANTELIN_VOLT_SUBFUNCTION, new byte[] { 2 }));
        }

        [Fact]
        public void RcdTypeUsesTheSeparateCodingOnlyForTrue()
        {
            // Type in bits 1 to 7, polarity in bit 0 of the same byte.
            byte[] data = { 0x05 };
            // 0x05 shifted right by one is type code 2, and its bit 0 is 1, read as neg. Param
            // True picks the separate table, where 2 is A G rather than A,F G. Code 6 from 0x0C is
            // B G there but EVSE otherwise.
            Assert.Equal("A G", Decode(DataRecType.LANTELIN_RCD_TYPE, data, "True"));
            Assert.Equal("A,F G", Decode(DataRecType.LANTELIN_RCD_TYPE, data));
            Assert.Equal("neg", Decode(DataRecType.LANTELIN_RCD_POLARITY, data));
            Assert.Equal("B G", Decode(DataRecType.LANTELIN_RCD_TYPE, new byte[] { 0x0C }, "True"));
            Assert.Equal("EVSE", Decode(DataRecType.LANTELIN_RCD_TYPE, new byte[] { 0x0C }));
        }

        [Fact]
        public void EvaluationCodesAreReadFromTheBitPairThatMinNames()
        {
            // min is the bit offset of a two-bit field. Offsets 0, 2, 4 and 6 hold 00, 01, 10 and
            // 11, which read as NOTVALID, VALIDNOK, VALID and VALIDOK.
            byte[] data = { 0b11_10_01_00 };
            Assert.Equal("NOTVALID", Decode(DataRecType.LANTELIN_RES_EVAL, data, min: "0"));
            Assert.Equal("VALIDNOK", Decode(DataRecType.LANTELIN_RES_EVAL, data, min: "2"));
            Assert.Equal("VALID", Decode(DataRecType.LANTELIN_RES_EVAL, data, min: "4"));
            Assert.Equal("VALIDOK", Decode(DataRecType.LANTELIN_RES_EVAL, data, min: "6"));
        }

        [Fact]
        public void UnknownTypeGivesEmptyText()
        {
            // A type without a decoder gives an empty string rather than throwing.
            Assert.Equal("", Decode(DataRecType.DNU, new byte[] { 1 }));
        }
    }
}
