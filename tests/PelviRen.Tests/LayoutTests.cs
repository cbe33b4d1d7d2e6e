/*
 * Loads each embedded logger layout and checks the 64-byte record size and the header rows in
 * order. It also checks that every row decodes from a zero-filled record of that size.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PelviRen.Models;
using PelviRen.RecordTypes;
using Xunit;

namespace PelviRen.Tests
{
    public class LayoutTests
    {
        [Theory]
        [InlineData("PelviRen.files.LANTELIN_Data_LoggerV1.json")]
        [InlineData("PelviRen.files.LANTELIN_Data_LoggerV3_1.json")]
        [InlineData("PelviRen.files.LANTELIN_Data_LoggerV3_2.json")]
        [InlineData("PelviRen.files.LANTELIN_Data_LoggerV4.json")]
        [InlineData("PelviRen.files.LANTELIN_Data_LoggerV3_4Di.json")]
        public void LayoutIsEmbeddedWithItsHeaderInOrderAndEveryRowInsideTheRecord(string resource)
        {
            LANTELIN_JsonInputFileModel layout;
            // GetManifestResourceStream returns null for a name that is not embedded, so a renamed
            // or missing file makes the test fail here.
            using (Stream stream = typeof(LANTELIN_JsonInputFileModel).Assembly.GetManifestResourceStream(resource))
                layout = JsonConvert.DeserializeObject<LANTELIN_JsonInputFileModel>(new StreamReader(stream).ReadToEnd());

            Assert.Equal(64, layout.length);
            Assert.Equal(new[] { "Record number", "Date", "Time", "Customer ID", "Location ID", "Test object ID",
                "Supply system", "Function", "Subfunction", "GlobalEval" }, layout.record.header.Select(r => r.name));
            // The first seven header rows are checked only by name; the last three are also
            // checked by label.
            Assert.Equal(new[] { "function", "subfunction", "globalResultEval" }, layout.record.header.Skip(7).Select(r => r.label));

            // Decoding each row from a 64-byte record throws where a row reads past its end.
            byte[] record = new byte[64];
            // Groups may have null parametars or eval lists, so each falls back to an empty list
            // before the rows are joined.
            var rows = layout.record.header.Concat(layout.record.groups.SelectMany(g =>
                g.results.Concat(g.parametars ?? new()).Concat(g.eval ?? new())));
            foreach (Row r in rows)
                FactoryRecordType.Interpret(r.type, record, r.position, r.min, r.max, "");
        }
    }
}
