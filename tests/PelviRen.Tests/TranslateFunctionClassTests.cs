/*
 * Checks that TranslateFunction and TranslateResultFunction return resource text for known
 * function and result names, which here reads the same as the input. Names they do not know come
 * back unchanged.
 */
using PelviRen.UI;
using Xunit;

namespace PelviRen.Tests
{
    public class TranslateFunctionClassTests
    {
        [Fact]
        public void MappedNamesReadTheirResourceTextAndOthersPassThrough()
        {
            var translate = new TranslateFunctionClass();

            Assert.Equal("Earth resistance - Re", translate.TranslateFunction("Earth resistance - Re"));
            Assert.Equal("PASS", translate.TranslateFunction("PASS"));
            Assert.Equal("Voltage", translate.TranslateResultFunction("Voltage"));
            Assert.Equal("no such name", translate.TranslateFunction("no such name"));
        }
    }
}
