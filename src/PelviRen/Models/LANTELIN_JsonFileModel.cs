/*
 * Data shapes for a second record layout and its outputs. The input model carries string
 * addresses, a record length and a TestRecord split into header rows and groups, and each group
 * holds result, parameter and evaluation rows. LANTELIN_RecordForExcel and LANTELIN_ExcelSection
 * are the Excel output side, and their constructors create their nested objects and lists so
 * callers can add rows without null checks. LANTELIN_TestModel is a flat per-test summary with
 * parameter and sub-result lists. Only LANTELIN_TestModel.DateTime has logic.
 */
using System.Collections.Generic;
using PelviRen.RecordTypes;

namespace PelviRen.Models
{
    public class LANTELIN_JsonInputFileModel
    {
        public string? file_name { get; set; }
        public string? file_version { get; set; }
        /// <summary>
        /// Unlike Section.bit_length in the Json namespace, sizes in this model are counted in
        /// bytes (see Row.byte_length).
        /// </summary>
        public int length { get; set; }
        public string first_address { get; set; }
        public string total_rec_num_address { get; set; }
        public string model_address { get; set; }
        public string fw_version_address { get; set; }
        public string special_fw_version_address {  get; set; }
        public string language_address { get; set; }
        public string serial_address { get; set; }
        public string calibration_day_address { get; set; }
        public string calibration_month_address { get; set; }
        public string calibration_year_address { get; set; }
        public string flags_address { get; set; }
        public string time_for_next_calibration_months_address { get; set; }
        /// <summary>
        /// Header rows and groups are separate lists, and each group carries its own row lists.
        /// </summary>
        public TestRecord record { get; set; }

    }

    public class TestRecord
    {
        public List<Row> header { get; set; }
        public List<Group> groups { get; set; }
    }
    /// <summary>
    /// One field of the record: its layout (byte_length, position, type, min, max) sits alongside
    /// slots for its decoded value, unit and evaluation.
    /// </summary>
    public class Row
    {
        public string label { get; set; }
        public string name { get; set; }
        public int number { get; set; }
        public int byte_length { get; set; }
        public int position { get; set; }
        public FactoryRecordType.DataRecType type { get; set; }
        public string min { get; set; }
        public string max { get; set; }
        public string unit { get; set; }
        public string value { get; set; }
        public string evaluation { get; set; }
    }

    /// <summary>
    /// Groups are identified by function_code and subfunction_code. No lists are created in the
    /// constructor, so results, parametars and eval stay null until assigned.
    /// </summary>
    public class Group
    {
        public Group()
        {
        }

        public string name { get; set; }
        public int function_code { get; set; }
        public int subfunction_code { get; set; }
        public bool measured { get; set; }
        public List<Row> results { get; set; }
        public List<Row> parametars { get; set; }
        public List<Row> eval { get; set; }        
    }
   
    public class LANTELIN_RecordForExcel
    {
        public LANTELIN_ExcelSection header;
        public LANTELIN_ExcelSection test_result;

        /// <summary>
        /// Both sections are created here, so header and test_result are never null on a fresh
        /// instance.
        /// </summary>
        public LANTELIN_RecordForExcel()
        {
            this.header = new LANTELIN_ExcelSection();
            this.test_result = new LANTELIN_ExcelSection();
        }
    }
    public class LANTELIN_ExcelSection
    {
        /// <summary>
        /// Only the row lists are created. name stays null until set.
        /// </summary>
        public LANTELIN_ExcelSection()
        {
            results = new List<LANTELIN_ExcelRow>();
            parametars = new List<LANTELIN_ExcelRow>();
        }

        public string name { get; set; }
        public List<LANTELIN_ExcelRow> results { get; set; }
        public List<LANTELIN_ExcelRow> parametars { get; set; }

    }
    public class LANTELIN_ExcelRow
    {
        public LANTELIN_ExcelRow() { }
        public string name { get; set; }
        public string unit { get; set; }
        public string value { get; set; }
        public string evaluation { get; set; }
    }

    public class LANTELIN_TestModel
    {
        public string RecordNumber { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }

        /// <summary>
        /// Joins with one space. A null Date or Time is treated as an empty string by string
        /// concatenation, so Date "D" with Time null gives "D ".
        /// </summary>
        public string DateTime => Date + " " + Time;
        public string Customer { get; set; }
        public string Location { get; set; }
        public string Toid { get; set; }
        public string System { get; set; }       
        public string Function { get; set; }
        public FactoryRecordType.FuncType FunctionCode { get; set; }
        public string SubFunction { get; set; }       
        public string GlobalResult { get; set; }   
        public LANTELIN_Type_Res_Eval.LANTELIN_Eval GlobalEval { get; set; }

        /// <summary>
        /// These lists are not created by the model, so they stay null until assigned.
        /// </summary>
        public List<ParameterModel> Parameters { get; set; }
        public List<SubResultModel> Subresults { get; set; }

        public string InstrumentBrand { get; set; }
        public string InstrumentType { get; set; }
        public string InstrumentSerialNumber { get; set; }
        public string CalibrationDate { get; set; }
        public string InstrumentFirmwareVersion { get; set; }
        public string InstrumentLanguage { get; set; }    

    }

    public class ParameterModel
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Unit { get; set; }
    }

    public class SubResultModel
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Unit { get; set; }
        /// <summary>
        /// Uses the same evaluation type as GlobalEval.
        /// </summary>
        public LANTELIN_Type_Res_Eval.LANTELIN_Eval Passed { get; set; }
    }
}
