/*
 * Builds an Excel workbook from a certificate page view model, and turns nullable flags into 0 or
 * 1 counts. CreateFile creates the package with one worksheet named Certificate, then calls AddRow
 * once per output line, section by section, so the sheet's row order is exactly the order of those
 * calls. AddRow numbers each new row from how many rows the shared SheetData already holds, which
 * is why every row, blank separators included, goes through it. Check boxes pass through X, which
 * turns true into "X" by way of ConvertBoolToInt and false into null, so an unchecked box writes
 * no cell.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Vml;
using R = PelviRen.Properties.ResourceExcelTemplate.ResourcesExcelTemplate;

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
                // Null is treated the same as false, so an unset box counts as 0.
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
                // Unlike ConvertBoolToInt, null and true both give 0 here and only false counts,
                // so an unanswered field is not counted as a NOK entry.
                return 0;
            }

            // If the value is false, return 1; otherwise, return 0
            return value == false ? 1 : 0;
        }




        /// <summary>
        /// Writes the certificate to path as a workbook with one worksheet: the page's sections in
        /// order, each field as its label (in ResourcesExcelTemplate's culture) followed by its
        /// value, a checked box as "X", then the records table. The images are not written.
        /// </summary>
        public static void CreateFile(PelviRen.Certificate.CertificatePageViewModel vm, string path)
        {
            // Everything below is only added to the package; it is written to path when the using
            // block disposes the document.
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbookPart = document.AddWorkbookPart();
                // The Workbook element must exist before the Sheets list is appended to it.
                workbookPart.Workbook = new Workbook();
                WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                SheetData data = new SheetData();
                // This SheetData is the same instance every later AddRow call fills, so rows
                // appended after this line become part of the worksheet.
                worksheetPart.Worksheet = new Worksheet(data);
                // The Sheet entry points to the worksheet part through its relationship id, and
                // SheetId 1 fits because this is the only sheet.
                workbookPart.Workbook.AppendChild(new Sheets(new Sheet { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = 1, Name = "Certificate" }));

                // Header section
                AddRow(data, R.LabelNr, vm.Nr, R.LabelPage, vm.Page, R.LabelFrom, vm.PageFrom);
                // Each label/value row puts the localized label in column A and the view model
                // text in column B; a null value leaves B out.
                AddRow(data, R.LabelCustomerNo, vm.CustomerNo);
                AddRow(data, R.LabelClient, vm.Client);
                AddRow(data, R.LabelOrder, vm.OrderNo);
                AddRow(data, R.LabelContractor, vm.Contractor);
                AddRow(data, R.LabelFacility, vm.Facility);
                AddRow(data, R.LabelExaminer, vm.Examiner);
                // An AddRow call with no texts adds an empty Row, which separates sections and
                // still takes up a row number.
                AddRow(data);

                // Certificate header section
                AddRow(data, R.LabelAccording);
                // An unchecked box gives X a null, so the row holds only the label in column A.
                AddRow(data, R.LabelDinVde0100, X(vm.IsDIN_VDE_0100_600_Checked));
                AddRow(data, R.LabelDinVde0105, X(vm.IsDIN_VDE_0105_Checked));
                AddRow(data, R.LabelBGV, X(vm.IsBGV_A3_Checked));
                AddRow(data, R.LabelNewFacility, X(vm.IsNewFacilityChecked));
                AddRow(data, R.LabelExtension, X(vm.IsExtensionChecked));
                AddRow(data, R.LabelChange, X(vm.IsChangeChecked));
                AddRow(data, R.LabelRepair, X(vm.IsRepairChecked));
                AddRow(data, R.LabelRepeatExam, X(vm.IsRepeatExamChecked));
                AddRow(data);

                // Network data section
                AddRow(data, R.LabelMains, vm.MainsVoltage1, vm.MainsVoltage2, R.LabelV, vm.MainsFrequency, R.LabelHz);
                // The network system boxes are written as separate rows, each with its own mark,
                // so any combination that is checked in the view model shows up.
                AddRow(data, R.LabelTNC, X(vm.IsTNCChecked));
                AddRow(data, R.LabelTNS, X(vm.IsTNSChecked));
                AddRow(data, R.LabelTNCS, X(vm.IsTNCSChecked));
                AddRow(data, R.LabelTT, X(vm.IsTTChecked));
                AddRow(data, R.LabelIT, X(vm.IsITChecked));
                AddRow(data, R.LabelDistributionSystOp, vm.DistributionSystemOperator);
                AddRow(data);

                // Applied tests section: each Checked/NotChecked pair under OK and NOK
                AddRow(data, R.LabelVisual, R.LabelOK, R.LabelNOK);
                // Checked goes in column B under OK and NotChecked in column C under NOK, lining
                // up with the header row above. If both are false, only the label is written.
                AddRow(data, R.LabelSelectionOfEquipment, X(vm.IsSelectionOfEquipmentChecked), X(vm.IsSelectionOfEquipmentNotChecked));
                AddRow(data, R.LabelBreakersAndSwitches, X(vm.IsBreakersAndSwitchesChecked), X(vm.IsBreakersAndSwitchesNotChecked));
                AddRow(data, R.LabelFireBarriers, X(vm.IsFireBarriersChecked), X(vm.IsFireBarriersNotChecked));
                AddRow(data, R.LabelBuildingSystem, X(vm.IsBuildingSystemChecked), X(vm.IsBuildingSystemNotChecked));
                AddRow(data, R.LabelCablesLinesAndBusbars, X(vm.IsCablesLinesAndBusBarsChecked), X(vm.IsCablesLinesAndBusBarsNotChecked));
                AddRow(data, R.LabelLabelingOfCircuitsAndEquipment, X(vm.IsLabelingOfCircuitsAndEquipmentChecked), X(vm.IsLabelingOfCircuitsAndEquipmentNotChecked));
                AddRow(data, R.LabelLabelingOfNandPE, X(vm.IsLabelingOfNAndPEConductorsChecked), X(vm.IsLabelingOfNAndPEConductorsNotChecked));
                AddRow(data, R.LabelProtectionAndMonitoringDevices, X(vm.IsProtectionAndMonitoringDevicesChecked), X(vm.IsProtectionAndMonitoringDevicesNotChecked));
                AddRow(data, R.LabelProtectionAgainstDirectContact, X(vm.IsProtectionAgainstDirectContactChecked), X(vm.IsProtectionAgainstDirectContactNotChecked));
                AddRow(data, R.LabelAccessibilityOfEquipment, X(vm.IsAccessibilityOfEquipmentChecked), X(vm.IsAccessibilityOfEquipmentNotChecked));
                AddRow(data, R.LabelMainEquipotentialBonding, X(vm.IsMainEquipotentialBondingChecked), X(vm.IsMainEquipotentialBondingNotChecked));
                AddRow(data, R.LabelAdditionLocalBonding, X(vm.IsAdditionalLocalBondingChecked), X(vm.IsAdditionalLocalBondingNotChecked));
                AddRow(data, R.LabelDocumentationWarnings, X(vm.IsDocumentationWarningChecked), X(vm.IsDocumentationWarningNotChecked));
                // Here the label is the user's own text, not a resource. If it is null, column A
                // is left out, but the marks still land in B and C.
                AddRow(data, vm.AdditionalVisual1, X(vm.IsAdditionalVisual1Checked), X(vm.IsAdditionalVisual1NotChecked));
                AddRow(data, vm.AdditionalVisual2, X(vm.IsAdditionalVisual2Checked), X(vm.IsAdditionalVisual2NotChecked));
                AddRow(data, R.LabelTesting, R.LabelOK, R.LabelNOK);
                AddRow(data, R.LabelFunctionOfFacility, X(vm.IsFunctionOfTheFacilityChecked), X(vm.IsFunctionOfTheFacilityNotChecked));
                AddRow(data, R.LabelFunctionOfProtection, X(vm.IsFunctionOfTheProtectionSafetyAndMonitoringDevicesChecked), X(vm.IsFunctionOfTheProtectionSafetyAndMonitoringDevicesNotChecked));
                AddRow(data, R.LabelRotationFiles, X(vm.IsRotationFilesOfTheSocketsChecked), X(vm.IsRotationFilesOfTheSocketsNotChecked));
                AddRow(data, R.LabelRotationOfMotors, X(vm.IsRotationOfTheMotorsChecked), X(vm.IsRotationOfTheMotorsNotChecked));
                AddRow(data, R.LabelBuildingSystemsTechnology, X(vm.IsBuildingSystemsTechnologyChecked), X(vm.IsBuildingSystemsTechnologyNotChecked));
                AddRow(data, vm.AdditionalTesting, X(vm.IsAdditionalTestingChecked), X(vm.IsAdditionalTestingNotChecked));
                AddRow(data);

                // Given values and verification: the records table
                AddRow(data, R.LabelCircuitDistributionNo, vm.CircuitDistributorNo);
                // Number, target name, measurements and results take columns A to D, so each
                // record row below follows this order.
                AddRow(data, R.LabelNumber, R.LabelTargetName, R.LabelMeasurements, R.LabelTestResults);
                // The leading nulls skip columns A to C, so OK lands in D and NOK in E under the
                // test results heading. For example, if this is the 45th row, the cells are D45
                // and E45.
                AddRow(data, null, null, null, R.LabelOK, R.LabelNOK);
                // With no records, the headers are still written and the blank row follows right
                // after them.
                if (vm.LantelinRecords != null)
                {
                    foreach (PelviRen.UI.Prototype.LANTELINTestRowWrapper record in vm.LantelinRecords)
                    {
                        // Each record takes one row, and its OK and NOK marks fall in D and E
                        // under the sub-header above.
                        AddRow(data, record.RecordNumber, record.Function, record.Measurements, X(record.IsOK), X(record.IsNOK));
                    }
                }
                AddRow(data);

                // Excess metallic masses
                AddRow(data, R.LabelEarthResistance, vm.EarthResistance, R.LabelEarthResistanceUnit);
                // A label on its own acts as a subheading for the check rows under it.
                AddRow(data, R.LabelContinutyOfEquipotentialBonding);
                AddRow(data, R.LabelFoundation, X(vm.IsFoundationEarthChecked));
                AddRow(data, R.LabelEquipotentialBondingRail, X(vm.IsEquipotentialBondingRailChecked));
                AddRow(data, R.LabelIntermediateWaterMeter, X(vm.IsIntermediateWaterMeterChecked));
                AddRow(data, R.LabelMainWaterPipe, X(vm.IsMainWaterPipeChecked));
                AddRow(data, R.LabelMainProtectiveConductor, X(vm.IsMainProtectiveConductorChecked));
                AddRow(data, R.LabelGasInnerPipe, X(vm.IsGasInnerPipeChecked));
                AddRow(data, R.LabelHeatingSystem, X(vm.IsHeatingSystemChecked));
                AddRow(data, R.LabelAirConditioning, X(vm.IsAirConditioningChecked));
                AddRow(data, R.LabelLiftSystem, X(vm.IsLiftSystemChecked));
                AddRow(data, R.LabelItSystem, X(vm.IsITSystemChecked));
                AddRow(data, R.LabelTelephoneSystem, X(vm.IsTelephoneSystemChecked));
                AddRow(data, R.LabelLightningProtection, X(vm.IsLightningProtectionChecked));
                AddRow(data, R.LabelAntennaSystem, X(vm.IsAntennaSystemChecked));
                AddRow(data, R.LabelBuildingDesign, X(vm.IsBuildingDesignChecked));
                AddRow(data, vm.AdditionalOption1, X(vm.IsAdditionalOption1Checked));
                AddRow(data, vm.AdditionalOption2, X(vm.IsAdditionalOption2Checked));
                AddRow(data);

                // Test instruments
                AddRow(data, R.LabelUsedEquipment);
                AddRow(data, R.LabelBrand, R.LabelType, R.LabelCalibrationDate, R.LabelSN);
                // The three instrument rows match the brand, type, calibration date and serial
                // number columns of the header row; an empty instrument slot leaves its null cells
                // out.
                AddRow(data, vm.Brand1, vm.Type1, vm.CalibrationDate1, vm.SerialNumber1);
                AddRow(data, vm.Brand2, vm.Type2, vm.CalibrationDate2, vm.SerialNumber2);
                AddRow(data, vm.Brand3, vm.Type3, vm.CalibrationDate3, vm.SerialNumber3);
                AddRow(data);

                // Remarks and results
                AddRow(data, R.LabelDefecientsFound, X(vm.IsDefecientsChecked), R.LabelNoDefecients, X(vm.IsDefecientsNotChecked));
                AddRow(data, R.LabelBadgeIssued, R.LabelYes, X(vm.IsBadgeIssuedChecked), R.LabelNo, X(vm.IsBadgeIssuedNotChecked));
                // The month and year values are written after their labels, in columns D and F.
                AddRow(data, R.LabelNextInspection, vm.NextInspection, R.LabelMonth, vm.Month, R.LabelYear, vm.Year);
                AddRow(data, R.LabelDeficiensciesComments, vm.Comments);
                AddRow(data, R.LabelElectricalSystemComplies, R.LabelYes, X(vm.IsElectricalSystemComplies), R.LabelNo, X(vm.IsElectricalSystemNotComplies));
                AddRow(data);

                // Footer section
                AddRow(data, R.LabelCustomer, vm.Customer, R.LabelPlace, vm.CustomerPlace, R.LabelDate, vm.CustomerDate);
                // This is the last row written; the widest rows, such as this one, hold six texts
                // and so use columns A to F.
                AddRow(data, R.LabelExaminer, vm.Examiner2, R.LabelPlace, vm.ExaminerPlace, R.LabelDate, vm.ExaminerDate);
            }
        }

        /// <summary>
        /// A checked box as "X", an unchecked one as no text.
        /// </summary>
        private static string X(bool value)
        {
            // X takes a plain bool, so ConvertBoolToInt only ever gives 1 for true and 0 for false
            // here.
            return ConvertBoolToInt(value) == 1 ? "X" : null;
        }

        /// <summary>
        /// Appends one row: the texts fill the columns from A on, and a null text leaves its cell
        /// out. No texts give an empty row.
        /// </summary>
        private static void AddRow(SheetData data, params string[] texts)
        {
            // SheetData holds only the rows appended here, one per call, so the count plus one
            // gives the next 1-based row number. For example, after two calls Count is 2 and this
            // row becomes row 3.
            uint rowIndex = (uint)data.ChildElements.Count + 1;
            // Giving RowIndex explicitly keeps the row numbers in step with the cell references
            // built below.
            Row row = new Row { RowIndex = rowIndex };
            for (int i = 0; i < texts.Length; i++)
            {
                // A skipped null still uses up its position, so later texts keep their columns
                // instead of shifting left.
                if (texts[i] != null)
                {
                    // The column letter comes from the position: index 0 is 'A', index 3 is 'D',
                    // so the fourth text in row 3 becomes "D3". Inline strings keep the text in
                    // the cell itself, so no shared string table is needed.
                    row.Append(new Cell { CellReference = (char)('A' + i) + rowIndex.ToString(), DataType = CellValues.InlineString, InlineString = new InlineString(new Text(texts[i])) });
                }
            }
            // The row is appended even when it has no cells, so the next call's Count, and with it
            // the numbering, stays correct.
            data.Append(row);
        }
    }
}
