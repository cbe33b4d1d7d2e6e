/*
 * Switches the shared resource culture between English and German and checks known labels in each.
 * It then uses reflection to require text from every public static string property, and finally
 * restores the caller's culture.
 */
using PelviRen.Properties.ResourceExcelTemplate;
using System.Globalization;
using System.Reflection;
using Xunit;

namespace PelviRen.Tests
{
    /// <summary>
    /// Tests that set ResourcesExcelTemplate.Culture share this collection, so they never run at once.
    /// </summary>
    [Collection("ResourcesExcelTemplate.Culture")]
    public class ResourcesExcelTemplateTests
    {
        [Fact]
        public void EveryLabelReadsTheTextOfTheChosenLanguage()
        {
            CultureInfo saved = ResourcesExcelTemplate.Culture;
            try
            {
                ResourcesExcelTemplate.Culture = new CultureInfo("en-US");
                Assert.Equal("PelviRen", ResourcesExcelTemplate.LabelSoftwareName);
                // LabelNOK changes with the culture while LabelSoftwareName does not, so each
                // language checks a label of each kind.
                Assert.Equal("Not OK", ResourcesExcelTemplate.LabelNOK);
                AssertEveryLabelHasText();

                ResourcesExcelTemplate.Culture = new CultureInfo("de-DE");
                Assert.Equal("PelviRen", ResourcesExcelTemplate.LabelSoftwareName);
                Assert.Equal("n.i.O.", ResourcesExcelTemplate.LabelNOK);
                Assert.Equal("Prüfer", ResourcesExcelTemplate.LabelExaminer);
                AssertEveryLabelHasText();
            }
            finally
            {
                ResourcesExcelTemplate.Culture = saved;
            }
        }

        private static void AssertEveryLabelHasText()
        {
            // Only public static properties of type string are checked, so Culture and other
            // non-string properties are skipped. The property name is the failure message, which
            // names the label that has no text.
            foreach (PropertyInfo label in typeof(ResourcesExcelTemplate).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (label.PropertyType == typeof(string))
                    Assert.False(string.IsNullOrEmpty((string)label.GetValue(null)), label.Name);
            }
        }
    }
}
