/*
 * Tests the certificate path from decoded records to the spreadsheet. LANTELINTestCertWrapper
 * picks the rows and readings, CertificatePageViewModel takes them in through SetRecords or
 * FillDataReceivedFromInstrument, and ExcelFileCreatorTest writes the workbook, which the tests
 * read back with the Open XML SDK. Other tests cover the paired yes/no boxes and the JSON round
 * trip of the view model. Labels are looked up in the same culture the file was written in, so the
 * checks hold for any translation.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Newtonsoft.Json;
using PelviRen.Certificate;
using PelviRen.CreateExcelFiles;
using PelviRen.Models;
using PelviRen.Models.DemoSimpleModel;
using PelviRen.Properties.ResourceExcelTemplate;
using PelviRen.UI.Prototype;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;
using Eval = PelviRen.RecordTypes.LANTELIN_Type_Res_Eval.LANTELIN_Eval;

namespace PelviRen.Tests
{
    // Shares the collection of ResourcesExcelTemplateTests: both set the static Culture.
    [Collection("ResourcesExcelTemplate.Culture")]
    public class CertificateTests
    {
        /// <summary>
        /// Builds a record from name/value pairs, every unit "V" and System "TN/TT". An odd count
        /// of strings throws on the missing value.
        /// </summary>
        private static LANTELIN_TestModel Record(string nr, string function, string subFunction, Eval eval, params string[] nameValues)
        {
            var results = new List<SubResultModel>();
            for (int i = 0; i < nameValues.Length; i += 2)
                results.Add(new SubResultModel { Name = nameValues[i], Value = nameValues[i + 1], Unit = "V" });
            return new LANTELIN_TestModel { RecordNumber = nr, Function = function, SubFunction = subFunction, System = "TN/TT", GlobalEval = eval, Subresults = results };
        }

        /// <summary>
        /// Shared by all tests and never changed by them.
        /// </summary>
        private static readonly LANTELIN_InstrumentInfoModel Instrument = new LANTELIN_InstrumentInfoModel
        {
            InstrumentBrand = "PELSARIX", InstrumentType = "TV 455", CalibrationDate = "20.10.2022", InstrumentSerialNumber = "1234567"
        };

        /// <summary>
        /// Returns a new collection on each call, so a test may change the records without touching
        /// other tests. Record 3 is the first Voltage record and record 4 a second one carrying
        /// 999, so a reading taken from the wrong record shows up.
        /// </summary>
        private static ObservableCollection<LANTELIN_TestModel> Records() => new ObservableCollection<LANTELIN_TestModel>
        {
            Record("1", "Continuity", "", Eval.VALIDOK, "R", "0.10"),
            Record("2", "Earth resistance", "", Eval.VALIDNOK, "Re", "12.5", "Rx", "1"),
            Record("3", "Voltage", "L-N", Eval.VALID, "U L-L", "400", "U L-N", "230", "Freq", "50"),
            Record("4", "Voltage", "", Eval.VALIDOK, "U L-N", "999"),
        };

        /// <summary>The worksheet's rows, each cell's text at its column's index.</summary>
        private static List<string[]> ReadRows(string path)
        {
            // Opens the file read-only and expects exactly one worksheet; Single throws otherwise.
            using (var document = SpreadsheetDocument.Open(path, false))
            {
                return document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>().Select(r =>
                {
                    // Only columns A to H fit. A cell goes to the index of its reference's first
                    // letter, e.g. "C12" to 2, and cells the file leaves out stay null, which the
                    // asserts use for unmarked boxes.
                    var cells = new string[8];
                    foreach (Cell c in r.Elements<Cell>())
                        cells[c.CellReference.Value[0] - 'A'] = c.InnerText;
                    return cells;
                }).ToList();
            }
        }

        [Fact]
        public void CreateFileWritesLabelsValuesMarksAndRecordsInTheChosenLanguage()
        {
            var vm = new CertificatePageViewModel { Client = "Company ABC", MainsVoltage1 = "230", IsTNCSChecked = true, IsFireBarriersNotChecked = true, Brand1 = "PELSARIX" };
            // Only records 1 and 2 reach the view model through SetRecords.
            vm.SetRecords(new ObservableCollection<LANTELINTestRowWrapper>(new LANTELINTestCertWrapper(Records(), Instrument).resultRows.Take(2)));
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            // Culture is static and shared, so it is saved here and restored in finally even when
            // an assert fails.
            CultureInfo saved = ResourcesExcelTemplate.Culture;
            CultureInfo en = new CultureInfo("en"), de = new CultureInfo("de-DE");
            try
            {
                // Both cultures write to the same path; each pass overwrites the file before
                // reading it back.
                foreach (CultureInfo culture in new[] { en, de })
                {
                    ResourcesExcelTemplate.Culture = culture;
                    ExcelFileCreatorTest.CreateFile(vm, path);
                    List<string[]> rows = ReadRows(path);
                    // Reads each label in the loop's culture, not the current one, matching the
                    // language the file was written in.
                    string L(string key) => ResourcesExcelTemplate.ResourceManager.GetString(key, culture);

                    Assert.Contains(rows, r => r[0] == L("LabelClient") && r[1] == "Company ABC");
                    Assert.Contains(rows, r => r[0] == L("LabelMains") && r[1] == "230");
                    Assert.Contains(rows, r => r[0] == L("LabelTNCS") && r[1] == "X");
                    // An unchecked box gets no cell in column B, so the read gives null.
                    Assert.Contains(rows, r => r[0] == L("LabelTNC") && r[1] == null);
                    // A "not" answer is marked in column C and leaves B empty.
                    Assert.Contains(rows, r => r[0] == L("LabelFireBarriers") && r[1] == null && r[2] == "X");
                    Assert.Contains(rows, r => r[0] == "PELSARIX");
                    // The records table: its header, then one row per record with its verdict marked.
                    int header = rows.FindIndex(r => r[0] == L("LabelNumber") && r[1] == L("LabelTargetName") && r[2] == L("LabelMeasurements") && r[3] == L("LabelTestResults"));
                    // The line after the header names the verdict columns, OK in D and NOK in E.
                    Assert.Equal(new[] { L("LabelOK"), L("LabelNOK") }, rows[header + 1].Skip(3).Take(2));
                    // VALIDOK puts its X under OK. Measurements are joined as "name: value unit"
                    // with "; " between them, as record 2 shows.
                    Assert.Equal(new[] { "1", "Continuity", "R: 0.10 V", "X", null }, rows[header + 2].Take(5));
                    Assert.Equal(new[] { "2", "Earth resistance", "Re: 12.5 V; Rx: 1 V", null, "X" }, rows[header + 3].Take(5));
                }
                // If both cultures gave the same labels, the two passes would check the same text;
                // this shows the language really changes.
                Assert.NotEqual(ResourcesExcelTemplate.ResourceManager.GetString("LabelClient", en), ResourcesExcelTemplate.ResourceManager.GetString("LabelClient", de));
            }
            finally
            {
                ResourcesExcelTemplate.Culture = saved;
                File.Delete(path);
            }
        }

        [Fact]
        public void CertWrapperTakesReadingsFromTheFirstEarthAndVoltageRecordsOrLeavesThemNull()
        {
            // All four records give rows, in their given order.
            var wrapper = new LANTELINTestCertWrapper(Records(), Instrument);

            Assert.Equal(new[] { "1", "2", "3", "4" }, wrapper.resultRows.Select(r => r.RecordNumber));
            // Earth resistance is record 2's first subresult. The voltages come from record 3, not
            // from record 4's 999, and are matched by name, not by position.
            Assert.Equal(("12.5", "230", "400", "50"), (wrapper.EarthResistance, wrapper.VoltageLN, wrapper.VoltageLL, wrapper.Freq));
            Assert.Equal(("PELSARIX", "TV 455", "20.10.2022", "1234567", "TN/TT"), (wrapper.Brand, wrapper.Type, wrapper.CalibDate, wrapper.Serial, wrapper.System));
            LANTELINTestRowWrapper voltage = wrapper.resultRows[2];
            // A sub-function is joined after " - ", and the measurements keep the record's
            // subresult order.
            Assert.Equal(("Voltage - L-N", "U L-L: 400 V; U L-N: 230 V; Freq: 50 V"), (voltage.Function, voltage.Measurements));
            // VALIDOK is OK, VALIDNOK is NOK, VALID gives no verdict.
            Assert.Equal(new[] { (true, false), (false, true), (false, false) }, wrapper.resultRows.Take(3).Select(r => (r.IsOK, r.IsNOK)));

            // With only the continuity record there is no earth or voltage reading, so all four
            // stay null.
            var without = new LANTELINTestCertWrapper(new ObservableCollection<LANTELIN_TestModel> { Records()[0] }, Instrument);
            Assert.All(new[] { without.EarthResistance, without.VoltageLN, without.VoltageLL, without.Freq }, Assert.Null);
        }

        [Fact]
        public void FillDataCopiesTheWrapperAndTicksTncsOnlyForTnTt()
        {
            // Brand1 holds typed text and IsTTChecked is set first, to show what the fill
            // overwrites and what it keeps.
            var vm = new CertificatePageViewModel(new LANTELINTestCertWrapper(Records(), Instrument)) { Brand1 = "typed", IsTTChecked = true };
            vm.FillDataReceivedFromInstrument();

            Assert.Equal(4, vm.LantelinRecords.Count);
            // The mains fields take VoltageLN, VoltageLL and Freq from the wrapper, in that order.
            Assert.Equal(("12.5", "230", "400", "50"), (vm.EarthResistance, vm.MainsVoltage1, vm.MainsVoltage2, vm.MainsFrequency));
            Assert.Equal(("PELSARIX", "TV 455", "20.10.2022", "1234567"), (vm.Brand1, vm.Type1, vm.CalibrationDate1, vm.SerialNumber1));
            // TN/TT ticks TNCS and leaves TT as it was, so these two boxes do not clear each
            // other.
            Assert.True(vm.IsTNCSChecked && vm.IsTTChecked);

            // Setting System on every record makes the first non-empty System "IT".
            var other = Records();
            foreach (LANTELIN_TestModel m in other)
                m.System = "IT";
            var itVm = new CertificatePageViewModel(new LANTELINTestCertWrapper(other, Instrument));
            itVm.FillDataReceivedFromInstrument();
            Assert.False(itVm.IsTNCSChecked);
        }

        [Fact]
        public void SettingOneBoxOfEachPairClearsTheOther()
        {
            var vm = new CertificatePageViewModel();
            // Pairs each property ending in NotChecked or NotComplies with the same name without
            // "Not". A missing partner leaves yes null, and the SetValue below then throws.
            var pairs = typeof(CertificatePageViewModel).GetProperties()
                .Where(p => p.Name.EndsWith("NotChecked") || p.Name.EndsWith("NotComplies"))
                .Select(p => (not: p, yes: typeof(CertificatePageViewModel).GetProperty(p.Name.Replace("NotChecked", "Checked").Replace("NotComplies", "Complies"))))
                .ToList();
            // The count pins the number of pairs, so adding or renaming a pair means changing this
            // number.
            Assert.Equal(24, pairs.Count);
            foreach (var (not, yes) in pairs)
            {
                // Setting both boxes in turn shows that the later true wins and clears the other
                // box.
                yes.SetValue(vm, true);
                not.SetValue(vm, true);
                Assert.Equal((false, true), ((bool)yes.GetValue(vm), (bool)not.GetValue(vm)));
                yes.SetValue(vm, true);
                Assert.Equal((true, false), ((bool)yes.GetValue(vm), (bool)not.GetValue(vm)));
                // False touches nothing: the question may stay unanswered.
                yes.SetValue(vm, false);
                Assert.Equal((false, false), ((bool)yes.GetValue(vm), (bool)not.GetValue(vm)));
            }
        }

        [Fact]
        public void CertificateJsonRebuildsTheViewModelWithItsRows()
        {
            var vm = new CertificatePageViewModel(new LANTELINTestCertWrapper(Records(), Instrument)) { Client = "Company ABC", IsDefecientsNotChecked = true };

            // The round trip through Json.NET needs the parameterless constructors of the view
            // model and of the row type.
            var back = JsonConvert.DeserializeObject<CertificatePageViewModel>(JsonConvert.SerializeObject(vm));

            Assert.Equal(("Company ABC", true), (back.Client, back.IsDefecientsNotChecked));
            // Rows are compared field by field because the row type does not override equality.
            Assert.Equal(vm.LantelinRecords.Select(r => (r.RecordNumber, r.Function, r.Measurements, r.IsOK, r.IsNOK)),
                back.LantelinRecords.Select(r => (r.RecordNumber, r.Function, r.Measurements, r.IsOK, r.IsNOK)));
        }
    }
}
