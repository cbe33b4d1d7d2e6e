namespace PelviRen.Models.DemoSimpleModel
{
    // Shell: issue 6 fills this class.
    public class LANTELIN_InstrumentInfoModel
    {
        public string CalibrationDate { get; set; }
        public string InstrumentSerialNumber { get; set; }
        public string InstrumentBrand { get; set; }
        public string InstrumentType { get; set; }
        public string DeviceName { get; set; }
        public string InstrumentLanguage { get; set; }
        public string InstrumentFirmwareVersion { get; set; }
    }
}
