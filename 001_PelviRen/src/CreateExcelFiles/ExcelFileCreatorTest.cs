using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Vml;

namespace PelviRen.CreateExcelFiles
{
    partial class ExcelFileCreatorTest
    {

        /// <summary>
        /// Converts a bool? value to an int according to the specified rules.
        /// </summary>
        /// <param name="value">The nullable bool value to convert.</param>
        /// <returns>1 if the value is true; otherwise, 0.</returns>
        public static int ConvertBoolToInt( bool? value)
        {
            // If the value is null or false, return 0
            if (value == null || value == false)
            {
                // Null and false both give 0, so summing this over flags counts only explicit true
                // values, and a record with no flags set contributes nothing.
                return 0;
            }

            // If the value is true, return 1
            return 1;
        }



        /// <summary>
        /// Converts a bool? value to an int according to the specified rules.
        /// </summary>
        /// <param name="value">The nullable bool value to convert.</param>
        /// <returns>1 if the value is false; otherwise, 0.</returns>
        /// <FS-NumberOfReportErrorFields>Converts the boolean to integer for "False values are incremented" requirement </FS-NumberOfReportErrorFields>
        public static int ConvertBoolToIntNOKFields(bool? value)
        {
            // If the value is null, return 0
            if (value == null)
            {
                // Null means the flag was never set, so it is not counted as an error field; only
                // an explicit false adds 1. Summing this over the flags of one record gives its
                // error-field tally.
                return 0;
            }

            // If the value is false, return 1; otherwise, return 0
            return value == false ? 1 : 0;
        }




        // Shell: issue 6 fills this method.
        public static void CreateFile(PelviRen.Certificate.CertificatePageViewModel vm, string path)
        {
            throw new System.NotImplementedException();
        }
    }
}
