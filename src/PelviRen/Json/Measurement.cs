using System.Collections.Generic;

namespace PelviRen.Json
{
    /// <summary>
    /// One record as JsonRecord.getJsonMeauserement builds it: the header values, then one step a
    /// test. test_steps starts empty, so steps can be added straight away.
    /// </summary>
    public class Measurement
    {
        public string record_num { get; set; }
        public string device_class { get; set; }
        public string overall_result { get; set; }
        public string date { get; set; }
        public List<TestStep> test_steps { get; set; } = new List<TestStep>();
    }

    public class TestStep
    {
        public string name { get; set; }
        public string value { get; set; }
        public string unit { get; set; }
        public string result { get; set; }
        public string param { get; set; }
    }
}
