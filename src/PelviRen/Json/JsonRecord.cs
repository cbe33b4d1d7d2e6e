/*
 * Decodes one fixed-length binary record using the layout in pat_record, where the record is split
 * into structures and each structure into sections of a given bit length. It then exports the
 * decoded values as CSV text, as Excel sections or as a Measurement. A caller assigns pat_record
 * and may use Check_Json to confirm the bit lengths fill the record. Set_positions must run before
 * Set_Values, because Set_Values reads each section's bit offset. Set_Color matches the raw "FAIL"
 * text, so it must run before Check_PassFail rewrites results to "Yes" or "No". Check_Valid and
 * Check_ValidateOn blank out invalid structures, so later exports see empty values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PelviRen.Json
{
    /// <summary>
    /// Every method reads pat_record and its lists without null checks, so pat_record must be
    /// assigned before any call.
    /// </summary>
    class JsonRecord
    {
        /// <summary>
        /// The field separator for getCsvString comes from the current culture, so the same record
        /// can be written with "," on one machine and ";" on another.
        /// </summary>
        private string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

        public JsonRecord()
        {
        }
        public PatRecord pat_record { get; set; }
        /// <summary>
        /// Sums bit_length over every section of every structure and compares the total with
        /// record.length, which counts bytes. For example, a length of 4 needs sections totalling
        /// exactly 32 bits, and any other total returns false.
        /// </summary>
        public bool Check_Json()
        {
            int total_bit_length = 0;

            foreach (Structure s in pat_record.record.structures)
            {
                foreach (Section seg in s.section)
                {
                    total_bit_length += seg.bit_length;
                }
            }
            if (pat_record.record.length * 8 != total_bit_length)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Within each structure, the first TEST_RES section whose value is "FAIL" marks all of
        /// that structure's MEAS_VAL_11, MEAS_VAL_13, TEST_RES and CABLE_VAL sections red.
        /// </summary>
        public void Set_Color()
        {
            foreach (Structure s in pat_record.record.structures)
            {
                foreach (Section seg in s.section)
                {
                    // The reset reaches only the sections visited before the break below, so
                    // sections after a failing result keep whatever red_color they already had.
                    seg.red_color = false;
                    if(seg.type == PelviRen.RecordTypes.FactoryRecordType.DataRecType.TEST_RES &&
						seg.value == "FAIL")
                    {
			            foreach (Section seg2 in s.section)      
                        {
                            if((seg2.type == PelviRen.RecordTypes.FactoryRecordType.DataRecType.MEAS_VAL_11) ||
                                (seg2.type == PelviRen.RecordTypes.FactoryRecordType.DataRecType.MEAS_VAL_13) ||
						        (seg2.type == PelviRen.RecordTypes.FactoryRecordType.DataRecType.TEST_RES) ||
						        (seg2.type == PelviRen.RecordTypes.FactoryRecordType.DataRecType.CABLE_VAL))
                            {
						        seg2.red_color = true;
                            }
                        }
				        // Leaves the section loop after the first failing result, so a structure
				        // is coloured at most once.
				        break;
                    }
                }
            }
        }
        /// <summary>
        /// Once a structure has a VALID section reading "False" (the text Type_Valid produces),
        /// every other section in it is blanked, including its TEST_RES, while VALID sections keep
        /// their value.
        /// </summary>
        public void Check_Valid()
        {
            foreach (Structure s in pat_record.record.structures)
            {
                foreach (Section seg in s.section)
                {
                    if (seg.type == PelviRen.RecordTypes.FactoryRecordType.DataRecType.VALID &&
                        seg.value == "False")
                    {
                        foreach (Section seg2 in s.section)
                        {
                            if (seg2.type != PelviRen.RecordTypes.FactoryRecordType.DataRecType.VALID)
                            {
                                seg2.value = "";
                            }
                        }
                        // Only the first "False" VALID section in a structure is acted on, since
                        // the others would blank the same sections again.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Turns "PASS" into "Yes" and any other non-empty TEST_RES value, such as "FAIL", into
        /// "No". Run after Set_Color, or red marking no longer finds "FAIL".
        /// </summary>
        public void Check_PassFail()
        {
            foreach (Structure s in pat_record.record.structures)
            {
                foreach (Section seg in s.section)
                {
                    if (seg.type == PelviRen.RecordTypes.FactoryRecordType.DataRecType.TEST_RES)
                    {
                        if(seg.value == "")
                        {
                            // An empty result, as left by Check_Valid, ends the scan of that
                            // structure, so later TEST_RES sections in it are not converted.
                            break;
                        }
                        if (seg.value == "PASS")
                            seg.value = "Yes";
                        else
                            seg.value = "No";
                    }
                }
            }
        }

        /// <summary>
        /// Blanks a structure only when the VALID section named by its validate_on label reads
        /// "False". Other VALID sections in the structure are ignored, and structures with an empty
        /// validate_on are skipped.
        /// </summary>
        public void Check_ValidateOn()
        {
            foreach (Structure s in pat_record.record.structures)
            {
                if (s.validate_on != "")
                {
                    foreach (Section seg in s.section)
                    {
                        if (seg.label == s.validate_on && seg.type == PelviRen.RecordTypes.FactoryRecordType.DataRecType.VALID &&
                            seg.value == "False")
                        {
                            foreach (Section seg2 in s.section)
                            {
                                if (seg2.type != PelviRen.RecordTypes.FactoryRecordType.DataRecType.VALID)
                                {
                                    seg2.value = "";
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Offsets run continuously across the whole record rather than restarting per structure.
        /// For example, sections of 10, 1 and 2 bits in two structures get positions 0, 10 and 11.
        /// </summary>
        public bool Set_positions()
        {
            int position = 0;
            try
            {
                foreach (Structure s in pat_record.record.structures)
                {
                    foreach (Section seg in s.section)
                    {
                        seg.position_in_structure = position;
                        position += seg.bit_length;
                    }
                } 
                return true;
            }
            catch
            {
                // Any exception in the walk, such as a null structures or section list, is
                // reported as false instead of being thrown.
                return false;
            }
        }
        /// <summary>
        /// Each used section's value is decoded from its absolute bit position, so Set_positions
        /// must have run first. Sections with used false keep their previous value.
        /// </summary>
        public void Set_Values(byte[] rawBytes)
        {
            // BitArray numbers bits from the least significant bit of rawBytes[0] upward, so bit 8
            // is the lowest bit of rawBytes[1]. The decoders add their bit index to the position
            // in this order.
            System.Collections.BitArray BitRawBytes = new System.Collections.BitArray(rawBytes);
            foreach(Structure s in pat_record.record.structures)
            {
                foreach(Section seg in s.section)
                {
                    if (seg.used == true)
                    {
                        seg.value = PelviRen.RecordTypes.FactoryRecordType.Interpret(seg.type, BitRawBytes, seg.position_in_structure, seg.min, seg.max);
                    }
                }
            }
        }

        /// <summary>
        /// Emits one field per csv_order label, using the value of the first section anywhere in
        /// the record with that label. A label with no matching section adds nothing, not even a
        /// separator, so later fields shift left.
        /// </summary>
        public string getCsvString()
        {
            string ret = "";
            bool flag = false;

            foreach (CsvOrder com in pat_record.csv_order)
            {
                foreach (Structure s in pat_record.record.structures)
                {
                    foreach (Section seg in s.section)
                    {
                        if (com.label == seg.label)
                        {
                            // Every field, including the last, is followed by the separator, so a
                            // non-empty result ends with one.
                            ret += seg.value + separator;
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        flag = false;
                        // Stops at the first structure containing the label, so a duplicate label
                        // elsewhere in the record is never used.
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// For each json_order label, the first structure that matches fills the Measurement. Under
        /// the label "HEADER", a structure with an empty validate_on supplies record number, device
        /// class, overall result and date. A structure whose validate_on, minus " Test Valid",
        /// equals the label becomes a test step. "VISUAL" and "FUNCTIONAL" add a step holding only
        /// its name.
        /// </summary>
        public Measurement getJsonMeauserement()
        {
            Measurement ret = new Measurement();
            bool flag = false;


            foreach (JsonOrder com in pat_record.json_order)
            {
                // The conditions are tried per structure, and the search for a label stops at the
                // first structure that matches any of them. A label matching none is skipped
                // silently.
                foreach (Structure s in pat_record.record.structures)
                {
                    // dodano provera za HEADER
                    if (s.validate_on == "" && com.label == "HEADER")
                    {                        
                        flag = true;
                        foreach (Section sek in s.section)
                        {
                            switch (sek.type)
                            {
                                case PelviRen.RecordTypes.FactoryRecordType.DataRecType.REC_NUM:
                                    ret.record_num = sek.value;
                                    break;
                                case PelviRen.RecordTypes.FactoryRecordType.DataRecType.DUT_TYPE:
                                    ret.device_class = sek.value;
                                    break;
                                case PelviRen.RecordTypes.FactoryRecordType.DataRecType.TEST_RES:
                                    ret.overall_result = sek.value;
                                    break;
                                case PelviRen.RecordTypes.FactoryRecordType.DataRecType.DATE:
                                    ret.date = sek.value;
                                    break;
                            }
                        }
                    }
                    else if (s.validate_on.Replace(" Test Valid", "") == com.label)
                    {
                        flag = true;
                        TestStep step = new TestStep();

                        // The step name drops "[1]" and "[2]" from the label, so a label "X[2]"
                        // with validate_on "X[2] Test Valid" yields a step named "X".
                        step.name = com.label.Replace("[1]", "").Replace("[2]", "");
                        foreach (Section sek in s.section)
                        {
                            switch (sek.type)
                            {
                                case PelviRen.RecordTypes.FactoryRecordType.DataRecType.MEAS_VAL:
                                case PelviRen.RecordTypes.FactoryRecordType.DataRecType.CABLE_VAL:
                                case PelviRen.RecordTypes.FactoryRecordType.DataRecType.MEAS_VAL_11:
                                case PelviRen.RecordTypes.FactoryRecordType.DataRecType.MEAS_VAL_13:
                                    step.value = sek.value;
                                    break;
                                case PelviRen.RecordTypes.FactoryRecordType.DataRecType.GUI:
                                    step.unit = sek.value;
                                    break;
                                case PelviRen.RecordTypes.FactoryRecordType.DataRecType.TEST_RES:
                                    step.result = sek.value;
                                    break;
                                case PelviRen.RecordTypes.FactoryRecordType.DataRecType.RISO_VOL:
                                case PelviRen.RecordTypes.FactoryRecordType.DataRecType.RCD_TEST:
                                    step.param = sek.value;
                                    break;
                            }
                        }
                        // A step is added only when its result is non-empty, so a structure
                        // blanked by Check_Valid or Check_ValidateOn leaves no step.
                        if (step.result != "")
                        {
                            ret.test_steps.Add(step);
                        }
                    }
                    else
                    {
                        // These labels are checked against the first structure that met neither
                        // condition above, and they give a step with no value, unit or result.
                        if (com.label == "VISUAL" || com.label == "FUNCTIONAL")
                        {
                            flag = true;
                            TestStep step = new TestStep();
                            step.name = com.label;
                            ret.test_steps.Add(step);
                        }
                    }    
                    // Ends the structure scan for this label once something matched, so one
                    // json_order entry yields at most one header fill or one step.
                    if (flag)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Builds one ExcelSection per excel_order entry, in that order, copying the label, value
        /// and red flag of the first section with a matching label.
        /// </summary>
        public RecordForExcel getExcelString()
        {
            RecordForExcel ret = new RecordForExcel();
            // ExcelSection is a struct, so each array slot starts with null label and value and
            // red_color false, and it is filled in place below.
            ret.section = new ExcelSection[pat_record.excel_order.Count];

            bool flag = false;
            int p = 0;
            foreach (ExcelOrder com in pat_record.excel_order)
            {
                foreach (Structure s in pat_record.record.structures)
                {
                    foreach (Section seg in s.section)
                    {
                        if (com.label == seg.label)
                        {
                            ret.section[p].label = seg.label;
                            ret.section[p].value = seg.value;
                            ret.section[p].red_color = seg.red_color;
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        flag = false;
                        break;
                    }
                }
                // p advances for every excel_order entry, matched or not. An unmatched label
                // leaves a default slot, so indexes stay aligned with excel_order.
                p++;
            }
            return ret;
        }
    }
    /// <summary>
    /// Describes one bit field of the record: its layout (label, bit_length, type, min, max, used)
    /// comes from the configuration, while position_in_structure, value and red_color are filled in
    /// by JsonRecord.
    /// </summary>
    public class Section
    {
        public string label { get; set; }
        public int bit_length { get; set; }
        public PelviRen.RecordTypes.FactoryRecordType.DataRecType type { get; set; }
        public string min { get; set; }
        public string max { get; set; }
        public bool used { get; set; }
        /// <summary>
        /// Holds the absolute bit offset from the start of the record, set by Set_positions,
        /// despite the name.
        /// </summary>
        public int position_in_structure { get; set; }
        public string value { get; set; }
        /// <summary>
        /// Set by Set_Color and copied into ExcelSection by getExcelString.
        /// </summary>
        public bool red_color { get; set; }
    }
    public class Record
    {
        /// <summary>
        /// Counts bytes. Check_Json compares it against the sum of section bit lengths times 8.
        /// </summary>
        public int length { get; set; }
        public string first_address { get; set; }
        public string total_rec_num_address { get; set; }
        public List<Structure> structures { get; set; }
    }
    public class Structure
    {
        public List<Section> section { get; set; }
        /// <summary>
        /// Names the VALID section that controls the structure (used by Check_ValidateOn). With "
        /// Test Valid" removed, it must equal a json_order label to become a test step. An empty
        /// value marks header structures.
        /// </summary>
        public string validate_on { get; set; }
    }
    public class PatRecord
    {
        public string file_name { get; set; }
        public string file_version { get; set; }
        public Record record { get; set; }
        public List<CsvOrder> csv_order { get; set; }
        public List<ExcelOrder> excel_order { get; set; }
        public List<JsonOrder> json_order { get; set; }
    }
    public class CsvOrder
    {
        public string label { get; set; }
    }
    public class ExcelOrder
    {
        public string label { get; set; }
    }
    public class JsonOrder
    {
        public string label { get; set; }
    }
    /// <summary>
    /// Both types are structs, so they are copied on assignment, but the section array inside is
    /// shared between copies.
    /// </summary>
    public struct RecordForExcel
    {
        public ExcelSection[] section { get; set; }

    };

    public struct ExcelSection
    {
        public string label { get; set; }
        public string value { get; set; }
        public bool red_color { get; set; }
    };
}
