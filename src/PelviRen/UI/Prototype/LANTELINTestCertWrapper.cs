using PelviRen.Models;
using PelviRen.Models.DemoSimpleModel;
using PelviRen.RecordTypes;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PelviRen.UI.Prototype
{
    /// <summary>
    /// The selected records and the instrument as the certificate takes them: one row per record,
    /// in order, and the readings FillDataReceivedFromInstrument copies into the form. A reading
    /// stays null when no record gives it.
    /// </summary>
    public class LANTELINTestCertWrapper
    {
        public LANTELINTestCertWrapper(ObservableCollection<LANTELIN_TestModel> models, LANTELIN_InstrumentInfoModel instrument)
        {
            resultRows = models.Select(m => new LANTELINTestRowWrapper(m)).ToList();
            Brand = instrument.InstrumentBrand;
            Type = instrument.InstrumentType;
            CalibDate = instrument.CalibrationDate;
            Serial = instrument.InstrumentSerialNumber;
            System = models.Select(m => m.System).FirstOrDefault(s => !string.IsNullOrEmpty(s));

            // The first record of each function gives the values; the layouts name the voltage
            // results and put the earth resistance first.
            LANTELIN_TestModel earth = models.FirstOrDefault(m => m.Function == "Earth resistance");
            EarthResistance = earth?.Subresults?.FirstOrDefault()?.Value;
            LANTELIN_TestModel voltage = models.FirstOrDefault(m => m.Function == "Voltage");
            VoltageLN = voltage?.Subresults?.FirstOrDefault(r => r.Name == "U L-N")?.Value;
            VoltageLL = voltage?.Subresults?.FirstOrDefault(r => r.Name == "U L-L")?.Value;
            Freq = voltage?.Subresults?.FirstOrDefault(r => r.Name == "Freq")?.Value;
        }
        public List<LANTELINTestRowWrapper> resultRows { get; set; }
        public string EarthResistance { get; set; }
        public string VoltageLN { get; set; }
        public string VoltageLL { get; set; }
        public string Freq { get; set; }
        public string Brand { get; set; }
        public string Type { get; set; }
        public string CalibDate { get; set; }
        public string Serial { get; set; }
        public string System { get; set; }
    }

    /// <summary>
    /// One record as the certificate's table shows it. The parameterless constructor lets Json.NET
    /// rebuild the rows from certificate.json.
    /// </summary>
    public class LANTELINTestRowWrapper
    {
        public LANTELINTestRowWrapper()
        {
        }

        public LANTELINTestRowWrapper(LANTELIN_TestModel model)
        {
            RecordNumber = model.RecordNumber;
            Function = string.IsNullOrEmpty(model.SubFunction) ? model.Function : model.Function + " - " + model.SubFunction;
            Measurements = string.Join("; ", (model.Subresults ?? new List<SubResultModel>()).Select(r => (r.Name + ": " + r.Value + " " + r.Unit).TrimEnd()));
            // VALID and NOTVALID carry no verdict, so neither box is set for them.
            IsOK = model.GlobalEval == LANTELIN_Type_Res_Eval.LANTELIN_Eval.VALIDOK;
            IsNOK = model.GlobalEval == LANTELIN_Type_Res_Eval.LANTELIN_Eval.VALIDNOK;
        }

        public string RecordNumber { get; set; }
        public string Function { get; set; }
        public string Measurements { get; set; }
        public bool IsOK { get; set; }
        public bool IsNOK { get; set; }
    }
}
