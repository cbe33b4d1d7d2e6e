/*
 * Reads data from a measuring instrument's logger over a shared link and decodes its stored test
 * records with a JSON layout embedded in the assembly. Device reads (model, firmware version,
 * flags) each set the shared singleton's request and call SendAndReceive. Their results fill
 * Model, FwVersion, CUSTOM_MODEL and SEP_RCD_TYPES, which choose the layout in Load_LANTELIN_Json
 * and steer decoding. For each record, Clear_Values resets the layout, Set_Values fills it from
 * the raw bytes and marks the matching group, and Get_Results, Get_TestModel or getCsvString read
 * that group back. Decoded values live in the one layout object, so it holds one record at a time.
 */
using Newtonsoft.Json;
using PelviRen.Models;
using PelviRen.Communication;
using PelviRen.Formating;
using PelviRen.RecordTypes;
using static PelviRen.RecordTypes.FactoryRecordType;
using System.IO;
using System.Reflection;
using System.Text;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using PelviRen.UI;

namespace PelviRen.Json
{
    internal class LANTELIN_Parse
    {
        /// <summary>
        /// Set by getFWversion and reset to 0 at the start of each read, so it is 0 until a read
        /// succeeds. setSepRcdTypesFlag compares it with 126 to decide where the separate RCD type
        /// setting comes from.
        /// </summary>
        public ushort FwVersion = 0;
        /// <summary>
        /// Holds the raw character from the last getFWSpecialversion call. getFWspecialVersion
        /// reads the same byte but leaves this field unchanged.
        /// </summary>
        public char FwSpecialVersion = '0';
        private bool NEW_CAL_FORMAT = false;
        /// <summary>
        /// When true, Set_Values passes "True" instead of an empty string as the extra argument
        /// when it decodes LANTELIN_RCD_TYPE parameters. Only setSepRcdTypesFlag sets it.
        /// </summary>
        private bool SEP_RCD_TYPES = false;
        private string separator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
        /// <summary>
        /// Empty, "UN" or "DI", set by checkCustomModel from Model. It picks the layout in
        /// Load_LANTELIN_Json, is passed to every header decode, and steers the subfunction choice
        /// in Set_Values and the extra fixes in Get_Results.
        /// </summary>
        private string CUSTOM_MODEL = "";
        /// <summary>
        /// The constructor loads the default layout, because the device addresses used by getModel
        /// and getFWversion come from LantelinInputModel. Without it, the first read would hit a null
        /// model. IsCy selects the Cypress path of the shared link.
        /// </summary>
        public LANTELIN_Parse(bool IsCy)
        {
                LantelinCommunication.Instance.IS_CY = IsCy;
                Load_LANTELIN_Json(1);   //Load default json
        }

        /// <summary>
        /// Holds the layout read from JSON and, after Set_Values, the decoded text of one record. A
        /// reload replaces the whole object, and the decoded values go with it.
        /// </summary>
        public LANTELIN_JsonInputFileModel LantelinInputModel { get; set; }
        /// <summary>
        /// Filled by getModel and read by Load_LANTELIN_Json, checkModelForSeparateRCDType and
        /// checkCustomModel, so getModel must run first for those to see the device's value.
        /// </summary>
        public uint Model { get; set; }
        /// <summary>
        /// Picks one embedded layout file and deserialises it. The choice depends on CUSTOM_MODEL,
        /// the firmware version argument and Model, so checkCustomModel and getModel should run
        /// before a reload that has to match the connected device.
        /// </summary>
        public void Load_LANTELIN_Json(int fwVersion)
        {
            Assembly _assembly;
            StreamReader _textStreamReader;
            _assembly = Assembly.GetExecutingAssembly();
            string resFile = "PelviRen.files.LANTELIN_Data_LoggerV1.json";

            // The "DI" check comes first and wins over any firmware version. Otherwise a version
            // below 1210 keeps the V1 file, as with the constructor's call with 1.
            if (CUSTOM_MODEL == "DI")
                resFile = "PelviRen.files.LANTELIN_Data_LoggerV3_4Di.json";
            else if (fwVersion >= 1263)
            {
                // From 1263 up the layout depends on Model. This value is set again by the
                // switch's default case.
                resFile = "PelviRen.files.LANTELIN_Data_LoggerV3_1.json";
                switch (Model)
                {
                    // Leading zeros don't make C# integer literals octal, so 00510004 is the
                    // decimal 510004 compared with Model. Example: firmware 1263 with Model 510004
                    // loads V4.
                    case 00510004:
                    case 00510011:
                    case 00510102:
                    case 00510202:
                    case 00510203:
                        resFile = "PelviRen.files.LANTELIN_Data_LoggerV4.json";
                        break;
                    case 00510106:
                    case 00510108:
                    case 00510110:
                    case 00510402:
                    case 00510403:
                        {
                            resFile = "PelviRen.files.LANTELIN_Data_LoggerV3_2.json";
                            break;
                        }
                    default:
                        {
                            resFile = "PelviRen.files.LANTELIN_Data_LoggerV3_1.json";
                            break;
                        }
                }
            }
            else if (fwVersion >= 1210)
            {
                // Between 1210 and 1262 only this one model gets V3_2. Firmware 1250 with Model
                // 510110 loads V3_2; any other model loads V3_1.
                if(Model == 00510110)
                    resFile = "PelviRen.files.LANTELIN_Data_LoggerV3_2.json";
                else
                    resFile = "PelviRen.files.LANTELIN_Data_LoggerV3_1.json";
            }

            // The resource name must match an embedded resource in this assembly. An unknown name
            // gives a null stream, and the catch below reports that as a JSON error, leaving
            // LantelinInputModel as it was.
            using (Stream stream = _assembly.GetManifestResourceStream(resFile))
            {
                try
                {
                    _textStreamReader = new StreamReader(stream);
                    string jsonString = _textStreamReader.ReadToEnd();
                    // JsonConvert maps the JSON text onto the layout classes. A malformed file
                    // also throws here and ends in the same message box.
                    LantelinInputModel = JsonConvert.DeserializeObject<LANTELIN_JsonInputFileModel>(jsonString);
                }
                catch
                {
                    _ = MessageBox.Show("Error in Json file ", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }
        /// <summary>
        /// Passes straight through to the shared link. responseLen is the expected response length;
        /// the reads below pass 30 to 48, depending on how much data they request.
        /// </summary>
        public bool SendAndReceive(int responseLen)
        {
            return LantelinCommunication.Instance.SendAndReceive(responseLen);
        }

        /// <summary>
        /// Builds the grid model of the record that Set_Values just decoded, from Get_Results. The
        /// header rows are taken by their place, which every layout keeps (1 date ... 9 global
        /// evaluation). With no measured group, FunctionCode stays 0 and the lists stay empty.
        /// RecordNumber is left to the caller.
        /// </summary>
        public LANTELIN_TestModel Get_TestModel()
        {
            // Get_Results already applies its pruning, so the parameters and subresults built
            // below lack any rows the Fix methods dropped.
            LANTELIN_RecordForExcel rec = Get_Results();
            List<LANTELIN_ExcelRow> header = rec.header.results;
            // Get_Results also takes the first measured group, so FunctionCode comes from the same
            // group the lists below were built from.
            Group measured = LantelinInputModel.record.groups.FirstOrDefault(g => g.measured);

            LANTELIN_TestModel model = new LANTELIN_TestModel();
            model.Date = header[1].value;
            model.Time = header[2].value;
            model.Customer = header[3].value;
            model.Location = header[4].value;
            model.Toid = header[5].value;
            model.System = header[6].value;
            model.Function = header[7].value;
            model.SubFunction = header[8].value;
            model.GlobalResult = header[9].value;
            model.GlobalEval = ToEval(header[9].value);
            if (measured != null)
                model.FunctionCode = (FuncType)measured.function_code;
            model.Parameters = rec.test_result.parametars
                .Select(p => new ParameterModel { Name = p.name, Value = p.value, Unit = p.unit }).ToList();
            model.Subresults = rec.test_result.results
                .Select(r => new SubResultModel { Name = r.name, Value = r.value, Unit = r.unit, Passed = ToEval(r.evaluation) }).ToList();
            return model;
        }

        /// <summary>
        /// Text from LANTELIN_Type_Res_Eval back to its code. A result without an eval row (null)
        /// counts as NOTVALID.
        /// </summary>
        private static LANTELIN_Type_Res_Eval.LANTELIN_Eval ToEval(string value)
        {
            // Text that names no member gives the same result as null, because TryParse leaves its
            // out value at the default when it fails. Numeric text is also accepted as the
            // matching value.
            Enum.TryParse(value, out LANTELIN_Type_Res_Eval.LANTELIN_Eval eval);
            return eval;
        }
        /// <summary>
        /// Builds one line straight from the decoded layout rows, without the Get_Results pruning
        /// or any translation. Header rows become name:value pairs, except that function and
        /// subfunction join into one item and the global evaluation row is skipped.
        /// </summary>
        public string getCsvString()
        {
            string sb = "";
            foreach (Row r in LantelinInputModel.record.header)
            {
                // The subfunction row must directly follow the function row for the join to work.
                // Function "A" with subfunction "B" gives "Function:A:B; ", and an empty
                // subfunction gives "Function:A; ".
                if (r.label == "function")
                    { sb = sb + "Function:" + r.value; }
                else if (r.label == "subfunction" && r.value == "")
                    { sb = sb + "; "; }
                else if (r.label == "subfunction")
                    { sb = sb + ":" + r.value + "; "; }
                else if(r.label != "globalResultEval")
                    { sb = sb + r.name + ":" + r.value + ";  "; }
            }
            // Only measured groups add results. After Set_Values that is the one group it matched,
            // provided Clear_Values ran before it.
            foreach (Group g in LantelinInputModel.record.groups)
            {
                if (g.measured == true)
                {
                    foreach (Row r in g.results)
                    {
                        string name = r.name;
                        // Only the name and the value are written; the unit is left out, and the
                        // no-unit-prefix marker is cut from the value.
                        string value = r.value.Replace("no unit prefix", "");
                        sb = sb + name + ":" + value + ";  ";
                    }
                }
            }
            return sb;
        }
        /// <summary>
        /// Same shape as getCsvString, but built from a Get_Results record, so pruned rows are
        /// absent. It matches display names such as "Function", "Subfunction" and "GlobalEval"
        /// instead of labels, and every name and value goes through TranslateFunction.
        /// </summary>
        public string getCsvStringFromExcelModel(LANTELIN_RecordForExcel model)
        {
            string sb = "";
            var translateFunctionClass = new TranslateFunctionClass();
            foreach (var r in model.header.results)
            {
                if (r.name == "Function")
                    { sb = sb + "Function:" + translateFunctionClass.TranslateFunction(r.value); }
                else if (r.name == "Subfunction" && r.value == "")
                    { sb = sb + "; "; }
                else if (r.name == "Subfunction")
                    { sb = sb + ":" + translateFunctionClass.TranslateFunction(r.value) + "; "; }
                else if (r.name != "GlobalEval")
                    { sb = sb + translateFunctionClass.TranslateFunction(r.name) + ":" + translateFunctionClass.TranslateFunction(r.value) + ";  "; }
            }
            // Only results are written; the test's parameters are not part of this line.
            foreach (var r in model.test_result.results)
            {
                string name = translateFunctionClass.TranslateFunction(r.name);
                string value = translateFunctionClass.TranslateFunction(r.value);
                sb = sb + name + ":" + value + ";  ";
            }
            return sb;
        }
        /// <summary>
        /// Resets every decoded value and every measured flag. Set_Values never clears measured on
        /// groups it doesn't match, and Get_Results takes the first measured group. This must
        /// therefore run before each new record is decoded, or an older group could be reported
        /// instead.
        /// </summary>
        public void Clear_Values()
        {
            foreach (Row r in LantelinInputModel.record.header)
                r.value = null;
            foreach (Group g in LantelinInputModel.record.groups)
            {
                g.measured = false;
                foreach (Row r in g.results)
                    r.value = null;
                if(g.parametars!=null)
                    foreach (Row r in g.parametars)
                        r.value = null;
                if (g.eval != null)
                    foreach (Row r in g.eval)
                        r.value = null;
            }

        }
        /// <summary>
        /// Decodes one raw record into the layout. The header rows yield the function and
        /// subfunction codes. The first group whose function_code and subfunction_code both match
        /// is marked measured, and its parameter, result and eval rows are decoded from the same
        /// buffer at their own positions.
        /// </summary>
        public void Set_Values(byte[] response)
        {
            int functionCode = 0;
            int subfunctionCode = 0;
            
            DataRecType subfunctionType = DataRecType.DNU;
            foreach (Row r in LantelinInputModel.record.header)
            {
                // Every header row, the subfunction row included, is first decoded with its own
                // type. The subfunction row's value is then replaced in the block below.
                r.value = FactoryRecordType.Interpret(r.type, response, r.position, r.min, r.max, CUSTOM_MODEL);
                if (r.label == "function")
                {
                    // The code is the raw byte at the function row's position, not the decoded
                    // text. The function row must come before the subfunction row in the header,
                    // or subfunctionType is still DNU when the subfunction is decoded.
                    functionCode = response[r.position];
                    // Function codes not listed here, and LANTELIN_VOLTAGE on models other than
                    // "DI", leave subfunctionType as DNU. Models that are "DI" get no subfunction
                    // type for LANTELIN_EV_RCD.
                    switch (functionCode)
                    {
                        case (int)FuncType.LANTELIN_VOLTAGE:
                            {
                                if (CUSTOM_MODEL == "DI")
                                    subfunctionType = DataRecType.LANTELIN_VOLT_SUBFUNCTION;
                                break;
                            }
                        case (int)FuncType.LANTELIN_EARTH_RES:
                            {
                                subfunctionType = DataRecType.LANTELIN_RPE_SUBFUNCTION;
                                break;
                            }
                        case (int)FuncType.LANTELIN_CONT:
                            {
                                subfunctionType = DataRecType.LANTELIN_CONT_SUBFUNCTION;
                                break;
                            }
                        case (int)FuncType.LANTELIN_LINE:
                            {
                                if (CUSTOM_MODEL == "DI")
                                    subfunctionType = DataRecType.LANTELIN_LINELOOP_SUBFUNCTION;
                                else
                                    subfunctionType = DataRecType.LANTELIN_LINE_SUBFUNCTION;
                                break;
                            }
                        case (int)FuncType.LANTELIN_LOOP:
                            {
                                subfunctionType = DataRecType.LANTELIN_LOOP_SUBFUNCTION;
                                break;
                            }
                        case (int)FuncType.LANTELIN_RCD:
                            {
                                subfunctionType = DataRecType.LANTELIN_RCD_SUBFUNCTION;
                                break;
                            }
                        case (int)FuncType.LANTELIN_EV_RCD:
                            {
                                if (CUSTOM_MODEL != "DI")
                                    subfunctionType = DataRecType.LANTELIN_RCD_SUBFUNCTION;
                                break;
                            }
                    }
                }
                if (r.label == "subfunction")
                {
                    // On "UN" models, a loop subfunction decoded as "Rs" maps to OPT_LOOPRS
                    // whatever the raw byte holds, so it matches the Rs group. Any other decoded
                    // text keeps the raw byte as its code.
                    if (subfunctionType== DataRecType.LANTELIN_LOOP_SUBFUNCTION && CUSTOM_MODEL == "UN")
                    {
                        r.value = FactoryRecordType.Interpret(subfunctionType, response, r.position, r.min, r.max, CUSTOM_MODEL);
                        if (r.value == "Rs")
                            subfunctionCode = (int)LANTELIN_Type_Loop_Subfunction.Type.OPT_LOOPRS;
                        else
                            subfunctionCode = response[r.position];
                    }
                    else
                    {
                        r.value = FactoryRecordType.Interpret(subfunctionType, response, r.position, r.min, r.max, CUSTOM_MODEL);
                        // Empty text marks a function with no subfunction. Code -1 then matches
                        // groups whose subfunction_code is -1, the case that FixHasRamp checks for
                        // EV RCD.
                        if (r.value == "")
                            subfunctionCode = -1;
                        else
                            subfunctionCode = response[r.position];
                    }
                }
            }

            // Only the first matching group is used, because of the break below. If none matches,
            // no group is marked and Get_Results exports only the header.
            for (int i = 0; i < LantelinInputModel.record.groups.Count(); i++)
            {
                if (functionCode == LantelinInputModel.record.groups[i].function_code && subfunctionCode == LantelinInputModel.record.groups[i].subfunction_code)
                {
                    LantelinInputModel.record.groups[i].measured = true;
                    if (LantelinInputModel.record.groups[i].parametars != null)
                        foreach (Row r in LantelinInputModel.record.groups[i].parametars)
                            {
                                // With the separate RCD type setting on, RCD type parameters get
                                // "True", the value of SEP_RCD_TYPES.ToString() in this branch.
                                // All other group rows get an empty string, not CUSTOM_MODEL.
                                if (r.type == DataRecType.LANTELIN_RCD_TYPE && SEP_RCD_TYPES)   //workaround
                                    r.value = FactoryRecordType.Interpret(r.type, response, r.position, r.min, r.max, SEP_RCD_TYPES.ToString());
                                else
                                    r.value = FactoryRecordType.Interpret(r.type, response, r.position, r.min, r.max, "");
                            }
                    foreach (Row r in LantelinInputModel.record.groups[i].results)
                        r.value = FactoryRecordType.Interpret(r.type, response, r.position, r.min, r.max, "");
                    // Eval rows are decoded after results because each one writes its text into
                    // the result row that has the same number.
                    if (LantelinInputModel.record.groups[i].eval != null)
                        foreach (Row r in LantelinInputModel.record.groups[i].eval)
                        {
                            r.value = FactoryRecordType.Interpret(r.type, response, r.position, r.min, r.max, "");
                            // Rows are paired by number. An eval row with no matching result only
                            // keeps its own decoded value.
                            Row? refRow = LantelinInputModel.record.groups[i].results.Where(o => o.number == r.number).FirstOrDefault();
                            if(refRow != null)
                            {
                                // A FLOAT16_U result judged NOTVALID shows "-" instead of its
                                // decoded number, and its evaluation still becomes "NOTVALID".
                                if (refRow.type == DataRecType.LANTELIN_FLOAT16_U && r.value == "NOTVALID")
                                    refRow.value = "-";
                                refRow.evaluation = r.value;
                            }
                        }
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the decoded header rows and the first measured group into a new export record.
        /// The Fix methods below therefore change only this copy, not the layout. Header rows are
        /// copied whatever their values.
        /// </summary>
        public LANTELIN_RecordForExcel Get_Results()
        {
            LANTELIN_RecordForExcel ret = new LANTELIN_RecordForExcel();
            foreach (Row r in LantelinInputModel.record.header)
            {
                LANTELIN_ExcelRow exRow = new LANTELIN_ExcelRow();
                exRow.name = r.name;
                exRow.value = r.value;
                exRow.unit = r.unit;
                exRow.evaluation = r.evaluation;
                ret.header.results.Add(exRow); 
            }
            
            for (int i = 0; i < LantelinInputModel.record.groups.Count(); i++)
            {
                // Only the first measured group is exported. With none, test_result stays as the
                // new record created it.
                if (LantelinInputModel.record.groups[i].measured == true)
                {
                    Group g = LantelinInputModel.record.groups[i];
                    int functionCode = g.function_code;
                    int subfunctionCode = g.subfunction_code;
                    ret.test_result.name = g.name;
                    
                    
                    foreach (Row r in g.results)
                    {
                        LANTELIN_ExcelRow exRow = new LANTELIN_ExcelRow();
                        exRow.name = r.name;
                        exRow.value = r.value;
                        exRow.unit = r.unit;
                        exRow.evaluation = r.evaluation;

                        // Changes only FLOAT16_U rows whose value carries the no-unit-prefix
                        // marker.
                        FixUnitForFLOAT16_U(r, exRow);
                        ret.test_result.results.Add(exRow);
                    }
                    if (g.parametars != null)
                    {
                        foreach (Row r in g.parametars)
                        {
                            LANTELIN_ExcelRow exRow = new LANTELIN_ExcelRow();
                            exRow.name = r.name;
                            exRow.value = r.value;
                            exRow.unit = r.unit;
                            exRow.evaluation = r.evaluation;
                            FixUnitForFLOAT16_U(r, exRow);
                            ret.test_result.parametars.Add(exRow);
                        }
                    }
                    // Order matters here. FixRcdResults runs before the DI fix for variable
                    // current, so for an EVSE type the Current parameter already holds the RCD EV
                    // Type value when FixRcdCurentForVar checks it for "var".
                    FixLineLoopTypeOffAndCustom(ret, functionCode);

                    FixRcdAutoResults(ret, functionCode, subfunctionCode);

                    FixRcdResults(ret, functionCode, subfunctionCode);

                    // These four fixes run only on "DI" models. Records from other models keep
                    // their Ramp, Rmax and Var Current parameters as decoded.
                    if (CUSTOM_MODEL == "DI")
                    {
                        FixHasRamp(ret, functionCode, subfunctionCode);
                        FixRmaxOnCont(ret, functionCode);
                        FixRcdCurentForVar(ret, functionCode);
                        FixLoopVariableResultsForDi(ret, functionCode, subfunctionCode);
                    }

                    break;
                }
            }
            return ret;
        }


        /// <summary>
        /// For the RCD Auto subfunctions, or an EV RCD test with no subfunction, the raw Ramp flag
        /// is turned into text. For "0", the ramp current rows are dropped as well. Any other value
        /// becomes "NA".
        /// </summary>
        private static void FixHasRamp(LANTELIN_RecordForExcel testRecord, int functionCode, int subfunctionCode)
        {
            if ((functionCode == (int)FuncType.LANTELIN_RCD && subfunctionCode == (int)LANTELIN_Type_RCD_Subfunction.Type.OPT_RCDAUTO) || (functionCode == (int)FuncType.LANTELIN_RCD && subfunctionCode == (int)LANTELIN_Type_RCD_Subfunction.Type.OPT_RCDAUTO2) || (functionCode == (int)FuncType.LANTELIN_EV_RCD && subfunctionCode == -1))
            {
                var modelRamp_row = testRecord.test_result.parametars
                    .Where(o => o.name == "Ramp")
                    .FirstOrDefault();

                if (modelRamp_row != null)
                {
                    // Example: Ramp "1" becomes "Yes" and all results stay. Ramp "0" becomes "No"
                    // and the four ramp current results, AC and DC, are removed.
                    if (modelRamp_row.value == "1")
                    {
                        modelRamp_row.value = "Yes";
                        return;
                    }
                    else if (modelRamp_row.value == "0")
                    {
                        modelRamp_row.value = "No";
                        testRecord.test_result.results.RemoveAll(o => o.name == "I+");
                        testRecord.test_result.results.RemoveAll(o => o.name == "I-");
                        testRecord.test_result.results.RemoveAll(o => o.name == "I+ DC");
                        testRecord.test_result.results.RemoveAll(o => o.name == "I- DC");
                        return;
                    }
                    modelRamp_row.value = "NA";
                }
            }
        }

        /// <summary>
        /// For the two RCD Auto subfunctions, a Type other than "EVSE" drops the four DC trip time
        /// and current results; EVSE keeps them. Without a Type parameter nothing changes.
        /// </summary>
        private static void FixRcdAutoResults(LANTELIN_RecordForExcel testRecord, int functionCode, int subfunctionCode)
        {
            if ((functionCode == (int)FuncType.LANTELIN_RCD && subfunctionCode == (int)LANTELIN_Type_RCD_Subfunction.Type.OPT_RCDAUTO) || (functionCode == (int)FuncType.LANTELIN_RCD && subfunctionCode == (int)LANTELIN_Type_RCD_Subfunction.Type.OPT_RCDAUTO2))
            {
                var rcd_type = testRecord.test_result.parametars
                    .Where(o => o.name == "Type")
                    .FirstOrDefault();
                if (rcd_type != null && rcd_type.value != "EVSE")
                {   //AC
                    testRecord.test_result.results.RemoveAll(o => o.name == "t1+ DC");
                    testRecord.test_result.results.RemoveAll(o => o.name == "t1- DC");
                    testRecord.test_result.results.RemoveAll(o => o.name == "I+ DC");
                    testRecord.test_result.results.RemoveAll(o => o.name == "I- DC");
                }
            }
        }

        /// <summary>
        /// This applies to every RCD subfunction except Uc LV, and to the Loop Rs subfunction.
        /// </summary>
        private static void FixRcdResults(LANTELIN_RecordForExcel testRecord, int functionCode, int subfunctionCode)
        {
            if ((functionCode == (int)FuncType.LANTELIN_RCD && subfunctionCode != (int)LANTELIN_Type_RCD_Subfunction.Type.OPT_RCDUCLV) || (functionCode == (int)FuncType.LANTELIN_LOOP && subfunctionCode == (int)LANTELIN_Type_Loop_Subfunction.Type.OPT_LOOPRS))
            {
                // The non-DI loop Rs case uses the Loop enum and the name "Current". The DI
                // variant in FixLoopVariableResultsForDi uses TypeDi and the parameter name IΔn.
                FindEvseTypeAndReplaceCurrent(testRecord, "Current");
            }
        }

        private static void FixLoopVariableResultsForDi(LANTELIN_RecordForExcel testRecord, int functionCode, int subfunctionCode)
        {
            if ((functionCode == (int)FuncType.LANTELIN_LOOP && subfunctionCode == (int)LANTELIN_Type_Loop_Subfunction.TypeDi.OPT_LOOPRS))
            {
                FindEvseTypeAndReplaceCurrent(testRecord, "IΔn");
            }
        }

        /// <summary>
        /// Works only on parameters. A Type other than "EVSE" drops the RCD EV Type row. For
        /// "EVSE", that row's value and unit move into the row named currentName and the RCD EV
        /// Type row is removed. If Type is missing, or for EVSE either of the two rows is missing,
        /// nothing changes.
        /// </summary>
        private static void FindEvseTypeAndReplaceCurrent(LANTELIN_RecordForExcel testRecord, string currentName)
        {
            var rcd_type = testRecord.test_result.parametars
                    .Where(o => o.name == "Type")
                    .FirstOrDefault();
            if (rcd_type != null)
            {
                if (rcd_type.value != "EVSE")
                {   //AC
                    testRecord.test_result.parametars
                        .RemoveAll(o => o.name == "RCD EV Type");
                    return;
                }
                //EVSE
                var current = testRecord.test_result.parametars
                        .Where(o => o.name == currentName)
                        .FirstOrDefault();

                var rcd_ev_type = testRecord.test_result.parametars
                        .Where(o => o.name == "RCD EV Type")
                        .FirstOrDefault();

                if (current != null && rcd_ev_type != null)
                {
                    current.value = rcd_ev_type.value;
                    current.unit = rcd_ev_type.unit;
                    testRecord.test_result.parametars.Remove(rcd_ev_type);
                }
            }
        }


        /// <summary>
        /// For line and loop tests, Type "off" drops the Time, Current and Limit parameters, and
        /// "custom" drops Time and Current but keeps Limit. Any other Type value keeps all three.
        /// </summary>
        private static void FixLineLoopTypeOffAndCustom(LANTELIN_RecordForExcel testRecord, int functionCode)
        {
            if (functionCode == (int)FuncType.LANTELIN_LINE || functionCode == (int)FuncType.LANTELIN_LOOP)
            {
                var wmode = testRecord.test_result.parametars
                        .Where(o => o.name == "Type")
                        .FirstOrDefault();

                if (wmode != null)
                {
                    if (wmode.value == "off")
                    {
                        testRecord.test_result.parametars
                            .RemoveAll(o => o.name == "Time");
                        testRecord.test_result.parametars
                            .RemoveAll(o => o.name == "Current");
                        testRecord.test_result.parametars
                            .RemoveAll(o => o.name == "Limit");
                    }
                    if(wmode.value == "custom")
                    {
                        testRecord.test_result.parametars
                            .RemoveAll(o => o.name == "Time");
                        testRecord.test_result.parametars
                            .RemoveAll(o => o.name == "Current");
                    }
                }
            }
        }
        
        /// <summary>
        /// For continuity on DI models, the Rmax parameter picks the result to keep: "on" drops
        /// Hold and "off" drops the Rmax result. The parameter itself is removed whenever it
        /// exists, whatever its value.
        /// </summary>
        private static void FixRmaxOnCont(LANTELIN_RecordForExcel testRecord, int functionCode)
        {
            if (functionCode == (int)FuncType.LANTELIN_CONT)
            {
                var rmax = testRecord.test_result.parametars
                        .Where(o => o.name == "Rmax")
                        .FirstOrDefault();

                if (rmax != null)
                {
                    if (rmax.value == "on")
                    {
                        testRecord.test_result.results
                            .RemoveAll(o => o.name == "Hold");
                    }
                    else if (rmax.value == "off")
                    {
                        testRecord.test_result.results
                            .RemoveAll(o => o.name == "Rmax");
                    }
                    testRecord.test_result.parametars.Remove(rmax);
                }
            }
        }

        /// <summary>
        /// For RCD tests, a Current of "var" takes the Var Current value instead. Whenever a
        /// Current row exists, the Var Current row is removed; if there is none, Remove(null) just
        /// returns false.
        /// </summary>
        private static void FixRcdCurentForVar(LANTELIN_RecordForExcel testRecord, int functionCode)
        {
            if (functionCode == (int)FuncType.LANTELIN_RCD)
            {
                var current = testRecord.test_result.parametars
                        .Where(o => o.name == "Current")
                        .FirstOrDefault();

                var var_cur = testRecord.test_result.parametars
                        .Where(o => o.name == "Var Current")
                        .FirstOrDefault();

                if (current != null)
                {
                    if(current.value == "var")
                    {
                        if(var_cur != null)
                            current.value = var_cur.value;
                    }
                    testRecord.test_result.parametars.Remove(var_cur);
                }
            }
        }

        /// <summary>
        /// Example: a value containing the marker, with unit "mV", loses the marker and gets unit
        /// "V". Every "m" in the unit is removed, not only a leading one, and rows of other types
        /// are left alone.
        /// </summary>
        private static void FixUnitForFLOAT16_U(Row row, LANTELIN_ExcelRow subres)
        {
            if (row.type == DataRecType.LANTELIN_FLOAT16_U)
            {
                if (subres.value.Contains("no unit prefix"))
                {
                    subres.value = subres.value.Replace("no unit prefix", "");
                    subres.unit = subres.unit.Replace("m", "");   //1mV => V, 1mA => A
                }
            }
        }

        /// <summary>
        /// Reads the total record count at total_rec_num_address and converts the reply text to a
        /// number. A failed exchange returns 0, the same as an empty logger.
        /// </summary>
        public UInt16 getNumOfRec()
        {
            UInt16 ret = 0;
            // Each read follows the same steps on the shared link: a new ReadMsg, the request
            // stored in next_message, then SendAndReceive with the expected response length. These
            // fields belong to the singleton, so reads have to run one after another.
            LantelinCommunication.Instance.snd = new ReadMsg();
            LantelinCommunication.Instance.next_message = LantelinCommunication.Instance.snd.createRead(ConvAddress(LantelinInputModel.total_rec_num_address), Packet.DataType.TotalRecNum, 1);
            if (LantelinCommunication.Instance.SendAndReceive(32))
                ret = Convert.ToUInt16(LantelinCommunication.Instance.rcv.GetRealDataToString());
            return ret;
        }
        /// <summary>
        /// The four raw bytes are read in this machine's byte order. The result is also stored in
        /// Model, which Load_LANTELIN_Json and the model checks use. On failure, Model is 0.
        /// </summary>
        public UInt32 getModel()
        {
            Model = 0;
            LantelinCommunication.Instance.snd = new ReadMsg();
            LantelinCommunication.Instance.next_message = LantelinCommunication.Instance.snd.createRead(ConvAddress(LantelinInputModel.model_address), Packet.DataType.RAW, 4);
            if (LantelinCommunication.Instance.SendAndReceive(36))
            {
                byte[] res = (byte[])LantelinCommunication.Instance.rcv.GetRealData();
                Model = BitConverter.ToUInt32(res, 0);
            }

            return Model;
        }

        public UInt16 getFWversion()
        {
            // Reset first, so a failed read leaves 0 instead of an earlier version. The two bytes
            // are read in this machine's byte order.
            FwVersion = 0;
            LantelinCommunication.Instance.snd = new ReadMsg();
            LantelinCommunication.Instance.next_message = LantelinCommunication.Instance.snd.createRead(ConvAddress(LantelinInputModel.fw_version_address), Packet.DataType.RAW, 2);
            if (LantelinCommunication.Instance.SendAndReceive(32))
            {
                byte[] res = (byte[])LantelinCommunication.Instance.rcv.GetRealData();
                FwVersion = BitConverter.ToUInt16(res, 0);
            }
            return FwVersion;
        }

        /// <summary>
        /// Maps a digit character to its value, so '7' gives 7. A value above 9 is set to 0. The
        /// raw character is kept in FwSpecialVersion.
        /// </summary>
        public UInt16 getFWSpecialversion()
        {
            byte ret = getByte(LantelinInputModel.special_fw_version_address);
            FwSpecialVersion = (char)ret;

            UInt16 v = 0;
            try
            {
                v = (ushort)Char.GetNumericValue(FwSpecialVersion);
                if (v > 9) v = 0;
            }
            catch
            { };
            return v;
        }
        /// <summary>
        /// Makes three separate one-byte reads. Day and month are padded to two digits and the year
        /// byte is printed as is, so 5, 3 and 24 give "05/03/24". A failed read gives 0 for that
        /// part.
        /// </summary>
        public String getCalibDate()
        {
            string date = "";
            byte ret_day = getByte(LantelinInputModel.calibration_day_address);
            byte ret_month = getByte(LantelinInputModel.calibration_month_address);
            byte ret_year = getByte(LantelinInputModel.calibration_year_address);
            string day = ret_day.ToString("00");
            string month = ret_month.ToString("00");
            string year = ret_year.ToString();
            date = day + "/" + month + "/" + year;
            return date;
        }

        /// <summary>
        /// Reads one byte at a hex address string. A failed exchange returns 0, which can't be told
        /// apart from a stored 0.
        /// </summary>
        public byte getByte(string address)
        {
            byte ret = 0;
            LantelinCommunication.Instance.snd = new ReadMsg();
            LantelinCommunication.Instance.next_message = LantelinCommunication.Instance.snd.createRead(ConvAddress(address), Packet.DataType.RAW, 1);
            if (LantelinCommunication.Instance.SendAndReceive(30))
                ret = ((byte[])LantelinCommunication.Instance.rcv.GetRealData())[0];
            return ret;
        }

        public byte getLanguage()
        {
            return getByte(LantelinInputModel.language_address);
        }
        /// <summary>
        /// Reads the same byte as getFWSpecialversion but returns it as a character, or '\0' when
        /// the read fails. It does not update FwSpecialVersion.
        /// </summary>
        public char getFWspecialVersion()
        {
            char ret = '\0';
            LantelinCommunication.Instance.snd = new ReadMsg();
            LantelinCommunication.Instance.next_message = LantelinCommunication.Instance.snd.createRead(ConvAddress(LantelinInputModel.special_fw_version_address), Packet.DataType.RAW, 1);
            if (LantelinCommunication.Instance.SendAndReceive(30))
                ret = Convert.ToChar(((byte[])LantelinCommunication.Instance.rcv.GetRealData())[0]);
            return ret;
        }

        /// <summary>
        /// Reads 10 bytes and keeps the ASCII text before the first zero byte, so 'A', 'B', 0 gives
        /// "AB". With no zero byte all 10 are used. An empty address or a failed read gives an
        /// empty string.
        /// </summary>
        public string getSerialNumber()
        {
            string res = "";
            if (!String.IsNullOrEmpty(LantelinInputModel.serial_address))
            {
                LantelinCommunication.Instance.snd = new ReadMsg();
                LantelinCommunication.Instance.next_message = LantelinCommunication.Instance.snd.createRead(ConvAddress(LantelinInputModel.serial_address), Packet.DataType.RAW, 10);
                if (LantelinCommunication.Instance.SendAndReceive(48))
                {
                    byte[] arr = (byte[])LantelinCommunication.Instance.rcv.GetRealData();
                    int pos = 10;
                    for (int i = 0; i < arr.Count(); i++)
                    {
                        if (arr[i] == 0)
                        {
                            pos = i;
                            break;
                        }
                    }
                    res = Encoding.ASCII.GetString(arr, 0, pos);
                }
            }
            return res;
        }

        public int getCalibNextCalibrationMonths()
        {
            return getByte(LantelinInputModel.time_for_next_calibration_months_address);
        }
        public byte getFlags()
        {
            return getByte(LantelinInputModel.flags_address);
        }

        /// <summary>
        /// Tests bit 1 of the flags byte: 0x02 or 0x06 give true, 0x04 gives false. Each call reads
        /// the byte from the device again.
        /// </summary>
        public bool getNewCalFormatFlag()
        {
            var flags = getFlags();
            bool bitToCheck = (flags & (1 << 1)) != 0;
            return bitToCheck;
        }

        /// <summary>
        /// Tests bit 2 of the flags byte: 0x04 or 0x06 give true, 0x02 gives false.
        /// </summary>
        public bool getSepRcdTypesFlag()
        {
            var flags = getFlags();
            bool bitToCheck = (flags & (1 << 2)) != 0;
            return bitToCheck;
        }

        /// <summary>
        /// Below firmware 126 the setting comes from the fixed model list, so getModel must have
        /// run. From 126 up it is read from the flags byte. getFWversion must run first, because
        /// FwVersion stays 0 until then and 0 selects the model list.
        /// </summary>
        public void setSepRcdTypesFlag()
        {
            if (FwVersion < 126)
            {
                SEP_RCD_TYPES = checkModelForSeparateRCDType();
            }
            else
            {
                SEP_RCD_TYPES = getSepRcdTypesFlag();
            }
            return;
        }

        /// <summary>
        /// Removes "0x", parses the rest as hex and returns the int's four bytes in machine order.
        /// "0x1A" gives 26, which is 1A 00 00 00 on a little-endian machine. Text that isn't hex
        /// makes Convert throw.
        /// </summary>
        public byte[] ConvAddress(string address)
        {
            return BitConverter.GetBytes(Convert.ToInt32(address.Replace("0x", ""), 16));
        }

        /// <summary>
        /// Computes the address of record number multi as the base plus multi times rec_len,
        /// returned as four bytes. Example: "0x1000", 3 and 64 give 4096 + 192 = 4288.
        /// </summary>
        public byte[] getRecAddress(string base_address, int multi, int rec_len)
        {
            int start_addr = Convert.ToInt32(base_address.Replace("0x", ""), 16);
            int data = multi * rec_len;
            return BitConverter.GetBytes(start_addr + data);
        }

        /// <summary>
        /// True for five fixed models: the four that checkCustomModel marks "UN" plus 510109.
        /// </summary>
        private bool checkModelForSeparateRCDType()
        {
            if (Model == 00510006)
                return true;
            if (Model == 00510007)
                return true;
            if (Model == 00510008)
                return true;
            if (Model == 00510009)
                return true;
            if (Model == 00510109)
                return true;
            return false;
        }
        
        /// <summary>
        /// Sets CUSTOM_MODEL from Model: four models give "UN" and two give "DI". Any other model
        /// clears it to empty and returns false. It must run before Load_LANTELIN_Json and
        /// Set_Values for those to use the matching variant.
        /// </summary>
        public bool checkCustomModel()
        {
            if (Model == 00510006)
            {
                CUSTOM_MODEL = "UN";
                return true;
            }
            if (Model == 00510007)
            {
                CUSTOM_MODEL = "UN";
                return true;
            }
            if (Model == 00510008)
            {
                CUSTOM_MODEL = "UN";
                return true;
            }
            if (Model == 00510009)
            {
                CUSTOM_MODEL = "UN";
                return true;
            }

            if (Model == 00510402)
            {
                CUSTOM_MODEL = "DI";
                return true;
            }
            if (Model == 00510403)
            {
                CUSTOM_MODEL = "DI";
                return true;
            }

            CUSTOM_MODEL = "";
            return false;
        }
    }
}
