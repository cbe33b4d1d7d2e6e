/*
 * Decodes a hand-built 64-byte record with the data logger layout and passes the result into the
 * certificate wrapper. It checks that the function, system, evaluation and readings survive both
 * steps.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using PelviRen.Json;
using PelviRen.Models;
using PelviRen.Models.DemoSimpleModel;
using PelviRen.RecordTypes;
using PelviRen.UI.Prototype;
using Xunit;
using Eval = PelviRen.RecordTypes.LANTELIN_Type_Res_Eval.LANTELIN_Eval;

namespace PelviRen.Tests
{
    public class DownloadDecodeTests
    {
        /// <summary>
        /// The parser as getAllRecords uses it after Load_LANTELIN_Json; its constructor is skipped
        /// because the layout loader names MessageBox.
        /// </summary>
        private static LANTELIN_Parse Parser(string resource)
        {
            // GetUninitializedObject runs no constructor, so every field starts at its default.
            var parse = (LANTELIN_Parse)RuntimeHelpers.GetUninitializedObject(typeof(LANTELIN_Parse));
            // CUSTOM_MODEL would otherwise stay null; it is private, so reflection sets it.
            typeof(LANTELIN_Parse).GetField("CUSTOM_MODEL", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(parse, "");
            // The name must match the embedded resource exactly; otherwise the stream is null and
            // reading it throws.
            using (Stream stream = typeof(LANTELIN_Parse).Assembly.GetManifestResourceStream(resource))
                parse.LantelinInputModel = JsonConvert.DeserializeObject<LANTELIN_JsonInputFileModel>(new StreamReader(stream).ReadToEnd());
            return parse;
        }

        [Fact]
        public void VoltageRecordDecodesIntoTheModelTheGridAndCertificateRead()
        {
            LANTELIN_Parse parse = Parser("PelviRen.files.LANTELIN_Data_LoggerV1.json");
            byte[] record = new byte[64];
            record[14] = 0b001;        // TN/TT
            record[15] = 0x85;         // Voltage
            record[17] = 0b0000_1111;  // global evaluation and U L-N: VALIDOK
            record[20] = 230;          // U L-N
            // Low byte first: 0x90 + 0x01 × 256 = 400.
            record[29] = 0x90; record[30] = 0x01; // U L-L 400

            parse.Clear_Values();
            parse.Set_Values(record);
            LANTELIN_TestModel model = parse.Get_TestModel();

            // FunctionCode keeps the raw code 0x85 next to the decoded name.
            Assert.Equal(("Voltage", "TN/TT", Eval.VALIDOK, (FactoryRecordType.FuncType)0x85),
                         (model.Function, model.System, model.GlobalEval, model.FunctionCode));
            SubResultModel uln = model.Subresults.Single(r => r.Name == "U L-N");
            Assert.Equal(("230", "V", Eval.VALIDOK), (uln.Value, uln.Unit, uln.Passed));

            // An empty instrument model is enough, since only the record's readings and System are
            // checked.
            var cert = new LANTELINTestCertWrapper(new ObservableCollection<LANTELIN_TestModel> { model }, new LANTELIN_InstrumentInfoModel());
            Assert.Equal(("230", "400", "TN/TT"), (cert.VoltageLN, cert.VoltageLL, cert.System));
        }
    }
}
