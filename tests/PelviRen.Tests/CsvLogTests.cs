/*
 * Checks CsvLog.ExportRecordsCsv by writing records to a temp file and reading the lines back. The
 * file has a header, then one line per record with its fields, each parameter and subresult as
 * name, value and unit, and a trailing separator.
 */
using PelviRen.Csv;
using PelviRen.Models;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Xunit;

namespace PelviRen.Tests
{
    public class CsvLogTests
    {
        /// <summary>
        /// The separator comes from the current culture, so the expected lines follow whatever list
        /// separator the machine uses.
        /// </summary>
        private static readonly string Sep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

        private static string[] Export(List<LANTELIN_TestModel> records)
        {
            // GetTempFileName creates the file, and finally deletes it even when the export
            // throws.
            string path = Path.GetTempFileName();
            try
            {
                new CsvLog().ExportRecordsCsv(records, path);
                return File.ReadAllLines(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ExportWritesHeaderThenOneLinePerRecordInOrder()
        {
            var first = new LANTELIN_TestModel
            {
                RecordNumber = "1.", Date = "05/03/24", Time = "10:15:00", Customer = "C1", Location = "L1", Toid = "T1",
                System = "TN/TT", Function = "Continuity", SubFunction = "LowΩ", GlobalResult = "PASS",
                Parameters = new List<ParameterModel> { new ParameterModel { Name = "Limit", Value = "2.00", Unit = "Ω" } },
                Subresults = new List<SubResultModel> { new SubResultModel { Name = "R", Value = "0.12", Unit = "Ω" } }
            };
            var second = new LANTELIN_TestModel
            {
                RecordNumber = "2.", Function = "Voltage", GlobalResult = "VALID",
                Parameters = new List<ParameterModel>(),
                Subresults = new List<SubResultModel>
                {
                    new SubResultModel { Name = "U L-N", Value = "230", Unit = "V" },
                    new SubResultModel { Name = "Freq", Value = "50.0", Unit = "Hz" }
                }
            };

            string[] lines = Export(new List<LANTELIN_TestModel> { first, second });

            // A header plus two records.
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("Record number" + Sep + "Date" + Sep, lines[0]);
            // Parameters come before subresults, and the line ends with a separator.
            Assert.Equal(string.Join(Sep, "1.", "05/03/24", "10:15:00", "C1", "L1", "T1", "TN/TT", "Continuity", "LowΩ", "PASS",
                                     "Limit", "2.00", "Ω", "R", "0.12", "Ω") + Sep, lines[1]);
            // A null SubFunction is written as an empty field, and an empty parameter list adds
            // nothing.
            Assert.EndsWith(string.Join(Sep, "Voltage", "", "VALID", "U L-N", "230", "V", "Freq", "50.0", "Hz") + Sep, lines[2]);
        }

        [Fact]
        public void ExportWritesARecordWhoseListsAreNull()
        {
            // Parameters and Subresults stay null here, and the export still writes the line.
            string[] lines = Export(new List<LANTELIN_TestModel> { new LANTELIN_TestModel { RecordNumber = "1.", Function = "RCD" } });

            Assert.Equal(2, lines.Length);
            Assert.StartsWith("1." + Sep, lines[1]);
            Assert.Contains("RCD", lines[1]);
        }
    }
}
