/*
 * Holds plain data classes for language and report-template settings, and turns raw measurement
 * records into display strings. FactoryRecordType.Interpret is the entry point: it picks a decoder
 * object by DataRecType, calls that decoder's ToStringRealData on the data starting at the given
 * offset, and returns the text, or an empty string when the type has no decoder. The bit-array
 * overload serves the older record types and the byte-array overload serves the LANTELIN ones;
 * every LANTELIN decoder here throws NotSupportedException from its bit-array method. Most numeric
 * decoders read a two-byte value followed by one flag byte that sets decimals, a leading sign or a
 * fixed text.
 */
using System;
using System.Collections.Generic;

namespace PelviRen.translation
{
    /// <summary>
    /// Plain settings holder with no validation; Name and Tag stay null until assigned, and
    /// IsSelected is a bare flag not tied to any other item.
    /// </summary>
    public class LanguageItemConfig
    {
        public string Name { get; set; }
        public string Tag { get; set; }
        public bool IsSelected { get; set; }
    }
    /// <summary>
    /// Pairs a language value with a template path; neither property is checked or normalised here.
    /// </summary>
    public class ReportTemplate
    {
        public string Language { get; set; }
        public string Path { get; set; }
    }
    /// <summary>
    /// Groups the language lists and the template list; none of the lists is initialised, so each
    /// is null until a caller or serializer assigns it.
    /// </summary>
    public class LanguageReport
    {
        public List<LanguageItemConfig> ReportLanguages { get; set; }
        public List<LanguageItemConfig> Languages { get; set; }
        public List<ReportTemplate> ReportTemplates { get; set; }
    }
}

namespace PelviRen.RecordTypes
{
     /// <summary>
     /// The enums name function and record codes, and the two static Interpret overloads turn a
     /// record code plus raw data into text.
     /// </summary>
     public class FactoryRecordType
    {
        /// <summary>
        /// Function codes from 127 to 135, with no member at 134; nothing in this class switches on
        /// FuncType.
        /// </summary>
        public enum FuncType
        {
            LANTELIN_EARTH_RES     = 127, 
            LANTELIN_CONT          = 128,
            LANTELIN_RISO          = 129,
            LANTELIN_LINE          = 130,
            LANTELIN_LOOP          = 131,
            LANTELIN_RCD           = 132,
            LANTELIN_VOLTAGE       = 133,
            LANTELIN_EV_RCD        = 135
        };

        /// <summary>
        /// Record codes that select a decoder. Members up to 16, the two large values and GUI are
        /// handled by the bit-array Interpret; the LANTELIN members are handled by the byte-array
        /// Interpret, though not every member has a case in either switch.
        /// </summary>
        public enum DataRecType
        {
            DATE                      = 2,
            VALID                     = 7,
            TEST_RES                  = 8,      /*test element result. Page 29 of SW969_00-Generic_Program_Specification.pdf*/
            RISO_VOL                  = 9,
            REL_SIGN                  = 10,
            RCD_TEST                  = 11,
            CABLE_VAL                 = 12,
            DUT_TYPE                  = 13,
            RCD_MEAS_VAL              = 14,
            REC_NUM                   = 15,
            MEAS_VAL                  = 16,     /* result within test block. Page 31 of SW969_00-Generic_Program_Specification.pdf*/
            
            MEAS_VAL_13               = 65299,
            MEAS_VAL_11               = 65297,
            /// <summary>
            /// No negative member has a byte-array case; only GUI has a bit-array decoder, so DNU
            /// and LANTELIN_FUNC_TYPE fall through both switches and yield an empty string.
            /// </summary>
            DNU                       = -1,     /* DO NOT USE */
            GUI                       = -2,
            LANTELIN_FUNC_TYPE             = -3,
                        
            LANTELIN_UINT16                = 17,
            LANTELIN_DATE                  = 18,
            LANTELIN_TIME                  = 19,
            LANTELIN_FUNCTION              = 20,
            LANTELIN_RPE_SUBFUNCTION       = 21,
            LANTELIN_CONT_SUBFUNCTION      = 22,
            LANTELIN_FLOAT8_1              = 23,
            LANTELIN_RISO_TEST_V           = 24,
            LANTELIN_RISO_LIMIT            = 25,
            LANTELIN_STRING4               = 26,
            LANTELIN_UINT8                 = 27,
            LANTELIN_FLOAT16_1             = 28,
            LANTELIN_LOOP_SUBFUNCTION      = 29,
            LANTELIN_RCD_SUBFUNCTION       = 30,
            LANTELIN_RCD_CURRENT           = 31,
            LANTELIN_RCD_TYPE              = 32,
            LANTELIN_RCD_POLARITY          = 33,
            LANTELIN_RCD_FACTOR            = 34,
            LANTELIN_RCD_ULIMIT            = 35,
            LANTELIN_RES_EVAL              = 36,
            LANTELIN_FLOAT16_N             = 37,
            LANTELIN_FLOAT16_NK            = 38,
            LANTELIN_FLOAT16_012           = 39,
            LANTELIN_FLOAT16_1G            = 40,
            LANTELIN_FLOAT16_1GH           = 41,
            LANTELIN_FLOAT16_01            = 42,
            LANTELIN_UINT16_G              = 43,
            LANTELIN_FLOAT16_NE            = 44,
            LANTELIN_UINT16_OL             = 45,
            LANTELIN_FLOAT16_1FR           = 46,
            LANTELIN_ROTATION              = 47,
            LANTELIN_VOLT_SYS              = 48,
            LANTELIN_LINE_SUBFUNCTION      = 49,
            LANTELIN_RCD_EVTYPE            = 50,
            LANTELIN_FLOAT16_U             = 51,
            LANTELIN_UINT32                = 52,
            LANTELIN_FW_VERSION            = 53,
            LANTELIN_CHAR                  = 54,
            LANTELIN_LANGUAGE              = 55,
            LANTELIN_CALIB_DATE            = 56,
            LANTELIN_FLAGS                 = 57,
            LANTELIN_STRING10              = 58,
            LANTELIN_ENABLEFLAGS           = 59,
            LANTELIN_BOOL                  = 60,
            LANTELIN_VOLT_SUBFUNCTION      = 61,
            LANTELIN_LINELOOP_SUBFUNCTION  = 62,
            LANTELIN_FLOAT16_X             = 63,
            /// <summary>
            /// Derived codes: 0x100 + 38 is 294 and 0x200 + 38 is 550, outside the 17 to 63 block,
            /// so each selects its own decoder rather than LANTELIN_Type_Float16_NK.
            /// </summary>
            LANTELIN_FLOAT16_NK_TEMP_PATCH = 0x100 + LANTELIN_FLOAT16_NK,
            LANTELIN_FLOAT16_NK_PATCH2     = 0x200 + LANTELIN_FLOAT16_NK,
            LANTELIN_RCD_EVTYPE_AUTO_PC    = 0xAA01,
            LANTELIN_RCD_EVTYPE_LOOPRS_PC  = 0xAA02,
        };

        /// <summary>
        /// Decodes a bit-packed record. A fresh decoder is created on every call, so decoder
        /// instance state never carries over between records. Types with no case, including every
        /// LANTELIN member, leave recordType null and return an empty string; min and max pass
        /// through untouched for the decoder to use.
        /// </summary>
        public static string Interpret(DataRecType type, System.Collections.BitArray data, int pos, string min, string max)
        {
            IfRecordType recordType = null;
            string value = "";
            switch (type)
            {
                case DataRecType.REC_NUM:
                    recordType = new Type_RecNum();
                    break;

                case DataRecType.MEAS_VAL:
                    recordType = new Type_MeasVal();
                    break;

                case DataRecType.RCD_MEAS_VAL:
                    recordType = new Type_RcdMeasVal();
                    break;

                case DataRecType.DUT_TYPE:
                    recordType = new Type_DutType();
                    break;

                case DataRecType.CABLE_VAL:
                    recordType = new Type_CableVal();
                    break;

                case DataRecType.RCD_TEST:
                    recordType = new Type_RcdTest();
                    break;

                case DataRecType.REL_SIGN:
                    recordType = new Type_RelSign();
                    break;

                case DataRecType.RISO_VOL:
                    recordType = new Type_RisoVol();
                    break;

                case DataRecType.TEST_RES:
                    recordType = new Type_TestRes(); 
                    break;

                case DataRecType.VALID:
                    recordType = new Type_Valid();
                    break;

                case DataRecType.MEAS_VAL_13:
                    recordType = new Type_MeasVal13();
                    break;

                case DataRecType.MEAS_VAL_11:
                    recordType = new Type_MeasVal11();
                    break;

                case DataRecType.GUI:
                    recordType = new Type_GUI();
                    break;

                case DataRecType.DATE:
                    recordType = new Type_Date();
                    break;
            }
            if (recordType != null) value = recordType.ToStringRealData(data, pos, min, max);

            return value;
        }

        /// <summary>
        /// Byte-array counterpart for LANTELIN records. pos is the offset of the record's first
        /// data byte, and each decoder reads its fixed byte count from there, so the array must
        /// reach that far or the read throws. Codes without a case, such as LANTELIN_UINT32,
        /// LANTELIN_STRING10 or LANTELIN_FLAGS, return an empty string. None of the decoders below
        /// read min, max or param.
        /// </summary>
        public static string Interpret(DataRecType type, byte[] data, int pos, string min, string max, string param)
        {
            IfRecordType recordType = null;
            string value = "";

            switch (type)
            {
                /* ver2 types */
                case DataRecType.LANTELIN_DATE:
                    recordType = new LANTELIN_Type_Date();
                    break;

                case DataRecType.LANTELIN_UINT16:
                    recordType = new LANTELIN_Type_Uint16();
                    break;

                case DataRecType.LANTELIN_TIME:
                    recordType = new LANTELIN_Type_Time();
                    break;

                case DataRecType.LANTELIN_FUNCTION:
                    recordType = new LANTELIN_Type_Function();
                    break;

                case DataRecType.LANTELIN_RPE_SUBFUNCTION:
                    recordType = new LANTELIN_Type_RpeSubfunction();
                    break;

                case DataRecType.LANTELIN_CONT_SUBFUNCTION:
                    recordType = new LANTELIN_Type_ContSubfunction();
                    break;

                case DataRecType.LANTELIN_FLOAT8_1:
                    recordType = new LANTELIN_Type_Float8_1();
                    break;

                case DataRecType.LANTELIN_RISO_TEST_V:
                    recordType = new LANTELIN_Type_Riso_Test_V();
                    break;

                case DataRecType.LANTELIN_RISO_LIMIT:
                    recordType = new LANTELIN_Type_Riso_Limit();
                    break;

                case DataRecType.LANTELIN_STRING4:
                    recordType = new LANTELIN_Type_String4();
                    break;

                case DataRecType.LANTELIN_UINT8:
                    recordType = new LANTELIN_Type_Uint8();
                    break;

                case DataRecType.LANTELIN_FLOAT16_1:
                    recordType = new LANTELIN_Type_Float16_1();
                    break;

                case DataRecType.LANTELIN_LOOP_SUBFUNCTION:
                    recordType = new LANTELIN_Type_Loop_Subfunction();
                    break;

                case DataRecType.LANTELIN_RCD_SUBFUNCTION:
                    recordType = new LANTELIN_Type_RCD_Subfunction();
                    break;

                case DataRecType.LANTELIN_RCD_CURRENT:
                    recordType = new LANTELIN_Type_RCD_Current();
                    break;

                case DataRecType.LANTELIN_RCD_TYPE:
                    recordType = new LANTELIN_Type_RCD_Type();
                    break;

                case DataRecType.LANTELIN_RCD_POLARITY:
                    recordType = new LANTELIN_Type_RCD_Polarity();
                    break;

                case DataRecType.LANTELIN_RCD_FACTOR:
                    recordType = new LANTELIN_Type_RCD_Factor();
                    break;

                case DataRecType.LANTELIN_RCD_ULIMIT:
                    recordType = new LANTELIN_Type_RCD_ULimit();
                    break;

                case DataRecType.LANTELIN_FLOAT16_N:
                    recordType = new LANTELIN_Type_Float16_N();
                    break;

                case DataRecType.LANTELIN_FLOAT16_NK:
                    recordType = new LANTELIN_Type_Float16_NK();
                    break;

                case DataRecType.LANTELIN_FLOAT16_012:
                    recordType = new LANTELIN_Type_Float16_012();
                    break;

                case DataRecType.LANTELIN_FLOAT16_1G:
                    recordType = new LANTELIN_Type_Float16_1G();
                    break;

                case DataRecType.LANTELIN_FLOAT16_1GH:
                    recordType = new LANTELIN_Type_Float16_1GH();
                    break;

                case DataRecType.LANTELIN_FLOAT16_01:
                    recordType = new LANTELIN_Type_Float16_01();
                    break;

                case DataRecType.LANTELIN_UINT16_G:
                    recordType = new LANTELIN_Type_Uint16_G();
                    break;

                case DataRecType.LANTELIN_UINT16_OL:
                    recordType = new LANTELIN_Type_Uint16_OL();
                    break;

                case DataRecType.LANTELIN_FLOAT16_NE:
                    recordType = new LANTELIN_Type_Float16_NE();
                    break;

                case DataRecType.LANTELIN_FLOAT16_1FR:
                    recordType = new LANTELIN_Type_Float16_1FR();
                    break;

                case DataRecType.LANTELIN_VOLT_SYS:
                    recordType = new LANTELIN_Type_Volt_Sys();
                    break;

                case DataRecType.LANTELIN_ROTATION:
                    recordType = new LANTELIN_Type_Rotation();
                    break;

                case DataRecType.LANTELIN_LINE_SUBFUNCTION:
                    recordType = new LANTELIN_Type_LineSubfunction();
                    break;

                case DataRecType.LANTELIN_RES_EVAL:
                    recordType = new LANTELIN_Type_Res_Eval();
                    break;

                case DataRecType.LANTELIN_FLOAT16_NK_TEMP_PATCH:
                    recordType = new LANTELIN_Type_Float16_NK_TEMP_PATCH();
                    break;

                case DataRecType.LANTELIN_FLOAT16_NK_PATCH2:
                    recordType = new LANTELIN_Type_Float16_NK_PATCH2();
                    break;                    

                case DataRecType.LANTELIN_RCD_EVTYPE:
                    recordType = new LANTELIN_Type_RCD_EvType();
                    break;

                case DataRecType.LANTELIN_FLOAT16_U:
                    recordType = new LANTELIN_Type_Float16_U();
                    break;

                case DataRecType.LANTELIN_BOOL:
                    recordType = new LANTELIN_Type_Bool();
                    break;

                case DataRecType.LANTELIN_VOLT_SUBFUNCTION:
                    recordType = new LANTELIN_Type_VoltSubfunction();
                    break;

                case DataRecType.LANTELIN_LINELOOP_SUBFUNCTION:
                    recordType = new LANTELIN_Type_LineLoopSubfunction();
                    break;

                case DataRecType.LANTELIN_RCD_EVTYPE_AUTO_PC:
                    recordType = new LANTELIN_Type_RCD_EvTypeAuto();
                    break;

                case DataRecType.LANTELIN_RCD_EVTYPE_LOOPRS_PC:
                    recordType = new LANTELIN_Type_RCD_EvTypeLoopRs();
                    break;

                case DataRecType.LANTELIN_FLOAT16_X:
                    recordType = new LANTELIN_Type_Float16_X();
                    break;
            }

            // Every record type shares this single call site, so a new code needs only a case
            // above and a class implementing IfRecordType.
            if (recordType != null) value = recordType.ToStringRealData(data, pos, min, max, param);

            return value;
        }
    }

    /// <summary>
    /// Formats three record bytes as day/month/year, with day and month padded to two digits. The
    /// first byte holds the year as an offset added to 1970, the second the month and the third the
    /// day.
    /// </summary>
    class LANTELIN_Type_Date : IfRecordType
    {
        // ver 2
        // Date (all functions)
        // Length: 3 bytes
        // day   = (Data & 0x00FF0000) >> 16
        // month = (Data & 0x0000FF00) >> 8
        // year  = (Data & 0x000000FF) + 1970

        private int len = 3; // Data length
        /// <summary>
        /// Packed value for the current call; the day, month and year properties read it, so they
        /// only make sense after ToStringRealData has assigned it.
        /// </summary>
        UInt32 date;
        UInt32 mask1 = 0x000000FF;
        UInt32 mask2 = 0x0000FF00;
        UInt32 mask3 = 0x00FF0000;

        int day
        {
            get { return (ushort)((date & mask3) >> 16); }
        }

        int month
        {
            get { return (ushort)((date & mask2) >> 8); }
        }

        int year
        {
            get { return (ushort)(date & mask1); }
        }        

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            // The fourth byte stays zero, so ToUInt32 has four bytes to read without touching data
            // past the three-byte record, and the day mask sees a clear top byte.
            byte[] data_new = new byte[len + 1];
            for (int i = 0; i < len; i++)
                data_new[i] = data[position + i];

            // BitConverter follows machine byte order; on little-endian hardware the byte at
            // position becomes the lowest byte, which mask1 selects as the year, while the third
            // byte lands under mask3 as the day.
            date = BitConverter.ToUInt32(data_new, 0);

            string dd = String.Format("{0:00}", day);
            string mm = String.Format("{0:00}", month);
            string yr = (year + 1970).ToString();

            return dd + "/" + mm + "/" + yr;
        }

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            throw new NotSupportedException();
        }

    }
    /// <summary>
    /// Maps the single subfunction byte values 0 to 4 to fixed English labels; any other byte
    /// yields "NA".
    /// </summary>
    class LANTELIN_Type_ContSubfunction : IfRecordType
    {
        /* LANTELIN Ver 2 */
        public enum Type
        {
            OPT_CONT       =  0,  
            OPT_LOWOHM     =  1,
            OPT_LOWRP      =  2,
            OPT_LOWRPM     =  3,
            OPT_LOWRPMONCE =  4
        }

        // Data Length : 1 byte
        public int len = 1;

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {

            throw new NotSupportedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            string value = "NA";

            switch (data[position])
            {
                case (byte)Type.OPT_CONT :  
                    value = "Cont";
                    break;
                case (byte)Type.OPT_LOWOHM : 
                    value = "LowΩ";
                    break;
                case (byte)Type.OPT_LOWRP :
                    value = "LowΩ - Continuous meas. positive pol.";
                    break;
                case (byte)Type.OPT_LOWRPM:
                    value = "LowΩ - Continuous meas. both pol.";
                    break;
                case (byte)Type.OPT_LOWRPMONCE:
                    value = "LowΩ - One shot meas. both pol.";
                    break;
            }
            return value;
        }

    }
    /// <summary>
    /// Byte 0 yields "off", 1 yields "on" and any other byte "NA"; neither word has an entry in the
    /// translation tables, so both reach the user as written.
    /// </summary>
    class LANTELIN_Type_Bool : IfRecordType
    {
        /* LANTELIN ver 2 */
        public enum Type
        {
            OPT_OFF = 0,
            OPT_ON = 1,
        }

        // Data Length : 1 byte
        public int len = 1;

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {

            throw new NotSupportedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            string value = "NA";

            switch (data[position])
            {
                case (byte)Type.OPT_OFF:
                    value = "off";
                    break;
                case (byte)Type.OPT_ON:
                    value = "on";
                    break;
            }
            return value;
        }
    }
    /// <summary>
    /// Reads a two-byte unsigned value and divides it by ten to the power of the low five bits of
    /// the flag byte. For example value 1234 with flag 0x02 yields "12.34", and with flag 0x00 it
    /// yields "1234" with no decimal point. Bits 5 to 7 of the flag byte are ignored here.
    /// </summary>
    class LANTELIN_Type_Float16_NE : IfRecordType
    {
        /* LANTELIN ver 2 - PCLab */
        /* RCD TEST page */
        // 2Bytes : Value
        // 1Byte  : Resolution (bits 0-4)

        /*<Function move="0_9"><PageRCD movepage="0_30"><Var_Float16_N Code="0_1">30</Var_Float16_N></PageRCD>
         * </Function><Current>6</Current>*/

        public int len = 3; // Data Length        

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {

            throw new NotSupportedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            // On little-endian hardware the byte at position is the low half, so bytes 0xD2 0x04
            // read as 1234.
            ushort val = BitConverter.ToUInt16(data, position);
            byte burden = data[position + 2];
            int multi_unit = 1;
            float result;

            // Resolution
            uint resolution = (uint)burden & 0x1F;

            // Repeated multiplication makes multi_unit ten to the power of resolution; both
            // operands are cast to float before dividing so the fraction survives.
            for (int i = 0; i < resolution; i++) multi_unit *= 10;

            // Calculate the final value
            result = (float)val / (float)multi_unit;

            // The F format uses the resolution as its digit count and keeps trailing zeros, so
            // 1200 with resolution 2 prints "12.00"; the decimal separator follows the current
            // culture.
            if (resolution < 1) return ((int)result).ToString();
            return result.ToString("F" + resolution.ToString());
        }
    }
    /// <summary>
    /// Same scaling as LANTELIN_Type_Float16_NE, plus bit 7 of the flag byte, which prefixes
    /// "&gt;". Example: value 305 with flag 0x81 has resolution 1 and the greater bit set, so the
    /// text is "&gt;30.5". The greater bit can only be 0 or 1, so the "NA" start value never
    /// reaches the output.
    /// </summary>
    class LANTELIN_Type_Float16_N : IfRecordType
    {
        /* LANTELIN ver 2 */
        /* RPE MEAS page */
        // 2Bytes : actual value
        // 1Byte :  resolution 5bits - decimal part position, bit8 - greater sign
        /*<Function move="0_1"><PageRPE movepage="0_22"><Var_Float16_N Code="0_1">30</Var_Float16_N>
         * <Select_Switch Code="1_1">0</Select_Switch></PageRPE></Function><Measure>7:30:0</Measure>
         */

        public int len = 3; // Data Length        

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            throw new NotSupportedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            ushort val = BitConverter.ToUInt16(data, position);
            byte burden = data[position + 2];
            string greater_str = "NA";
            int multi_unit = 1;
            float result;

            // Resolution
            uint resolution = (uint)burden & 0x1F;

            // Greater sign
            uint greater = ((uint)burden & 0x80) >> 7;

            // Precede the greater symbol at the final string
            if (greater == 1) greater_str = ">";
            else if (greater == 0) greater_str = "";

            for (int i = 0; i < resolution; i++) multi_unit *= 10;

            // Calculate the final value
            result = (float)val / (float)multi_unit;

            // When resolution is 0 the divisor is 1 and any 16-bit value is exact in a float, so
            // the int cast loses nothing.
            if (resolution < 1)
                return greater_str + ((int)result).ToString();   // Do not round

            return greater_str + result.ToString("F" + resolution.ToString()); // Round
        }
    }
    /// <summary>
    /// Adds a "k" suffix, taken from bit 5 of the flag byte, to the Float16_N format. Worked case:
    /// value 1500 with flag 0xA2 has bit 7 set, bit 5 set and resolution 2, giving "&gt;15.00k".
    /// Bit 6 is ignored.
    /// </summary>
    class LANTELIN_Type_Float16_NK : IfRecordType
    {
        // Unit          : k
        // Greater than       : >
        // Value         : ex) 1000
        // Decimal point : ex) xxx

        // 2Bytes : 2bytes - Actual Value
        //          1byte  - Additional Flags
        //          bit 7 : Greaterthan (>)
        //          bit 5 : K unit used if 1
        //          bit 0 -4 : decimal offset

        public int len = 3; // Data Length

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            throw new NotSupportedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            ushort val = BitConverter.ToUInt16(data, position);
            byte burden = data[position + 2];
            string greater_str = "NA";
            string unit = "NA";
            int multi_unit = 1;
            float result;

            // Resolution
            uint resolution = (uint)burden & 0x1F;

            // Greater sign
            uint greater = ((uint)burden & 0x80) >> 7;

            // K
            uint k = ((uint)burden & 0x20) >> 5;

            // Precede the greater symbol at the final string
            if (greater == 1) greater_str = ">";
            else if (greater == 0) greater_str = "";

            // Unit
            if (k == 1) unit = "k";
            else if (k == 0) unit = "";

            for (int i = 0; i < resolution; i++) multi_unit *= 10;

            // Calculate the final value
            result = (float)val / (float)multi_unit;

            if (resolution < 1)
                return greater_str + ((int)result).ToString() + unit;

            return greater_str + result.ToString("F" + resolution.ToString()) + unit; // Round
        }
    }
    /// <summary>
    /// Ignores the flag byte and always shows one decimal: the value is divided by ten, and any
    /// result of 9.9 or more gets a "&gt;" prefix, so raw 99 gives "&gt;9.9", raw 98 gives "9.8"
    /// and raw 150 gives "&gt;15.0".
    /// </summary>
    class LANTELIN_Type_Float16_NK_TEMP_PATCH : IfRecordType
    {
        /// <summary>
        /// Records the three-byte record size, but only the first two bytes are read below.
        /// </summary>
        public int len = 3; // Data Length

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            throw new NotSupportedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            ushort val = BitConverter.ToUInt16(data, position);
            string value = "NA";
            int multi_unit = 1;
            string unit = "NA";
            string greater_str = "NA";
            unit = greater_str = "";
            uint resolution;
            float result;

            resolution = 1;

            // Calculate the final value
            for (int i = 0; i < resolution; i++) multi_unit *= 10;

            result = (float)val / (float)multi_unit;

            // 99 / 10f rounds to the same float as the literal 9.9f, so a raw 99 meets this test.
            if (result >= 9.9f)
                greater_str = ">";

            value = result.ToString("F" + resolution.ToString()) + unit;

            value = greater_str + value;
            return value;
        }
    }
    /// <summary>
    /// The third byte is a plain code rather than the bit field of LANTELIN_Type_Float16_NK: 1
    /// prefixes "&lt;", 2 prefixes "&gt;" and any other value adds nothing. The number is always
    /// shown in tenths with one decimal, so raw 5 with code 1 gives "&lt;0.5".
    /// </summary>
    class LANTELIN_Type_Float16_NK_PATCH2 : IfRecordType
    {
        public int len = 3; // Data Length

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            throw new NotSupportedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            ushort val = BitConverter.ToUInt16(data, position);
            byte res = data[position + 2];
            uint resolution = 1;
            string greater = "NA";
            string unit = "NA";

            if (res == 1) greater = "<";
            else if (res == 2) greater = ">";
            else greater = "";

            unit = "";
            float result = val / 10f;

            return greater + result.ToString("F" + resolution.ToString()) + unit;
        }
    }
    /// <summary>
    /// The resolution code runs opposite to the decimal count: 3 divides by 10 with one decimal, 2
    /// by 100 with two, 1 by 1000 with three, and 0 prints the integer. Example: raw 1234 gives
    /// "123.4", "12.34" and "1.234" for codes 3, 2 and 1, and a set bit 7 adds "&gt;".
    /// </summary>
    class LANTELIN_Type_Float16_012 : IfRecordType
    {
        public int len = 3; // Data Length

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            throw new NotSupportedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param )
        {
            ushort val=0;
            byte aux;


            val = System.BitConverter.ToUInt16(data, position);
            
            aux = data[position+2];
            // Only the exact byte 0x40 yields the fixed "<0.01", whatever the value bytes hold; a
            // byte such as 0xC0 has other bits set and goes on through the normal path.
            if (aux == 0x40) return "<0.01";

            uint resolution = 0;
            byte resolution_mask = 0x1F;
            resolution = (uint)aux & resolution_mask;
            
            uint greater = 0;
            byte greater_mask = 0x80;
            greater = ((uint)aux & greater_mask) >> 7;
            
            string greater_str = "NA";
           
            int res_div = 0;
            int res_dec = 0; // This special case is introduced as we cannot translate between resolution and number of decimal places
            
            if (resolution == 3)      { res_div = 10;   res_dec = 1;}
            else if (resolution == 2) { res_div = 100;  res_dec = 2; }
            else if (resolution == 1) { res_div = 1000; res_dec = 3; }
            else if (resolution == 0) { res_div = 1; }
            
            if (greater == 1) greater_str = ">";
            else if (greater == 0) greater_str = "";


            float result = (float)val / (float)res_div;

            if (resolution < 1)
            {
                int rr = (int)result;
                return greater_str + rr.ToString();
            }
            return greater_str + result.ToString("F" + res_dec.ToString()); // Round
        }
    }
    /// <summary>
    /// The third byte picks the format: 1 prints tenths with one decimal (1234 gives "123.4"), 0
    /// prints whole units, and 2 adds "&gt;" and prints whole units from 1000 upward (1234 gives
    /// "&gt;123") but one decimal below that (999 gives "&gt;99.9"). Any other byte returns "NA".
    /// </summary>
    class LANTELIN_Type_Float16_01 : IfRecordType
    {
        /* LANTELIN ver 2 */

        public int len = 3; // Data Length

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            throw new NotSupportedException();
        }


        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {

            UInt16 num = BitConverter.ToUInt16(data, position);
            byte resolution = data[position + 2];
            float result = num;

            int result_int = (int)result;
            string value = "NA";
            if (resolution == 1)
            {
                return (result / 10f).ToString("F1");
            }
            else if (resolution == 0)
            {
                // Integer division drops the last digit without rounding, so 1239 gives "123"
                // rather than "124".
                return (result_int / 10).ToString();
            }
            else if (resolution == 2)
            {
                value = ">";
                if (result_int >= 1000)
                {
                    return value + (result_int / 10).ToString();
                }
                else
                {
                    return value + (result / 10f).ToString("F1");
                }
            }
            return value;
            
        }
    }
    /// <summary>
    /// Reads only two bytes and no flag byte: the value is always tenths, so 235 prints "23.5" and
    /// 0 prints "0.0".
    /// </summary>
    class LANTELIN_Type_Float16_1 : IfRecordType
    {
        /* LANTELIN ver 2 */
        // resol fixed at 1

        public int len = 2; // Data Length        

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            throw new NotSupportedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {   
            return (BitConverter.ToUInt16(data, position) / 10.0f).ToString("F1"); 
        }

    }
    /// <summary>
    /// Flag byte 0 prints the value in tenths, 1 prints the placeholder "---" and 2 prints "DC",
    /// both ignoring the value bytes; any other flag byte yields "NA".
    /// </summary>
    class LANTELIN_Type_Float16_1FR : IfRecordType
    {
        // resol fixed at 1

        public int len = 3; // Data Length        

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            throw new NotSupportedException();
        }


        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {

            UInt16 num = BitConverter.ToUInt16(data, position);
            byte info = data[position + 2];
            float result = num / 10f;

            // info == 0 value
            // info == 1 no value
            // info == 2 DC

            string value = "NA";
            if (info == 1)
            {
                value = "---";
            }
            else if (info == 0)
            {
                value = result.ToString("F1") + "";
            }
            else if (info == 2)
            {
                value = "DC";
            }

            return value;
        }
    }
    /// <summary>
    /// The value is always in tenths. Flag byte 1 prefixes "&gt;", 0 adds nothing, and any other
    /// byte keeps "NA" in front of the number, so value 123 with flag 3 gives "NA12.3".
    /// </summary>
    class LANTELIN_Type_Float16_1G : IfRecordType
    {
        //Unit => > : greater than --> 3rd byte 

        // resol fixed at 1

        public int len = 3; // Data Length     

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            throw new NotSupportedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            UInt16 num = BitConverter.ToUInt16(data, position);

            byte info = data[position + 2];
            string value = "NA";
            if (info == 1)
                value = ">";
            else if (info == 0)
                value = "";

            float result = num / 10f;
            return value + result.ToString("F1");
        }
    }
    /// <summary>
    /// Flag byte 1 returns the fixed text "&gt;99.9" and 2 returns "---", both ignoring the value;
    /// 0 prints the value in tenths, and any other byte prefixes "NA" as in
    /// LANTELIN_Type_Float16_1G.
    /// </summary>
    class LANTELIN_Type_Float16_1GH : IfRecordType
    {
        public int len = 3; // Data Length

        public string ToStringRealData(System.Collections.BitArray data, int position, string min, string max)
        {
            throw new NotSupportedException();
        }

        public string ToStringRealData(byte[] data, int position, string min, string max, string param)
        {
            UInt16 num = BitConverter.ToUInt16(data, position);
            byte resol = data[position + 2];
            float result = num / 10f;
            string value = "NA";
            if (resol == 1)
            {

                value = ">99.9";
                return value;

            }
            else if (resol == 0)
                value = "";
            else if (resol == 2)
            {
                value = "---";
                return value;
            }
            return value + result.ToString("F1");
        }
    }
}
