/*
 * Checks that getJsonMeauserement reads the record number from the header structure. Each later
 * structure becomes a test step, named by the json_order label at the same index.
 */
using System.Collections.Generic;
using System.Linq;
using PelviRen.Json;
using Xunit;
using static PelviRen.RecordTypes.FactoryRecordType;

namespace PelviRen.Tests
{
    public class JsonRecordTests
    {
        [Fact]
        public void StepAfterTheHeaderIsFoundInALaterStructure()
        {
            var json = new JsonRecord
            {
                pat_record = new PatRecord
                {
                    record = new PelviRen.Json.Record
                    {
                        structures = new List<Structure>
                        {
                            new Structure { validate_on = "", section = new List<Section> { new Section { type = DataRecType.REC_NUM, value = "7" } } },
                            new Structure { validate_on = "RISO Test Valid", section = new List<Section> { new Section { type = DataRecType.TEST_RES, value = "PASS" } } }
                        }
                    },
                    json_order = new List<JsonOrder> { new JsonOrder { label = "HEADER" }, new JsonOrder { label = "RISO" } }
                }
            };

            // Labels pair with structures in order. HEADER goes with the first, whose REC_NUM
            // section gives record_num, and the header adds no step. RISO goes with the second,
            // whose TEST_RES section gives the step result.
            Measurement measurement = json.getJsonMeauserement();

            Assert.Equal("7", measurement.record_num);
            TestStep step = Assert.Single(measurement.test_steps);
            Assert.Equal(("RISO", "PASS"), (step.name, step.result));
        }
    }
}
