namespace PelviRen.Models.DemoSimpleModel
{
    /// <summary>
    /// The instrument details read so far, as MainPageViewModel shows them. The certificate takes
    /// brand, type, calibration date and serial number from here.
    /// </summary>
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
