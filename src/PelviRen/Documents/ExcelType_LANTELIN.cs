/*
 * Builds a spreadsheet test report with Spire.Xls. A workbook is loaded from a template, fixed
 * cells get the type, serial and dates, each test record is written as a bordered two-row block,
 * and the workbook is saved. Every write goes through one shared cursor, a single-letter column
 * plus a row number, which the navigation methods move and each record method advances so the next
 * call lands below the last block. setFirstColumnRow sets both the cursor and the column blocks
 * return to, and the Fill methods call it too, so where records start depends on what is set after
 * them. The four record writers differ in how many header fields they show, how units are laid out
 * and whether labels are translated; a page break follows every tenth block, whichever writers
 * wrote them.
 */
using PelviRen.Models;
using PelviRen.UI;
using Spire.Xls;
using Spire.Xls.Collections;
using Spire.Xls.Core;
using Spire.Xls.Core.Spreadsheet;
using System;

namespace PelviRen.Documents
{
    /// <summary>
    /// All state belongs to the instance: one workbook, one worksheet, one cursor and one record
    /// count. Calls therefore build one report in sequence, and each call starts where the previous
    /// one left the cursor.
    /// </summary>
    class ExcelType_LANTELIN : IDocument
    {
        /// <summary>
        /// Created empty in the constructor. Open loads a template into it and Save writes it out,
        /// so the object is reused rather than replaced.
        /// </summary>
        private Workbook workbook;
        /// <summary>
        /// Always the first worksheet of the workbook. It is fetched again after loading, because a
        /// load replaces the worksheets.
        /// </summary>
        private Worksheet sheet;

        /// <summary>
        /// The cursor moves by char arithmetic, so it can only name single-letter columns such as
        /// 'A' to 'Z'.
        /// </summary>
        private char column;
        /// <summary>
        /// A 1-based row number, used directly in addresses such as "E17".
        /// </summary>
        private int row;
        /// <summary>
        /// The column each record method returns to after a block. Only setFirstColumnRow assigns
        /// it; until then it holds the char default.
        /// </summary>
        private char firstcolumn;
        private int firstrow;
        /// <summary>
        /// Counts blocks written by all four record methods and is never reset. It drives the page
        /// break after every tenth block.
        /// </summary>
        private int numberOfRecords;

        /// <summary>
        /// Starts the cursor at A1 on an empty workbook. firstcolumn is not set here, so callers
        /// set it through setFirstColumnRow before writing records.
        /// </summary>
        public ExcelType_LANTELIN()
        {
            workbook = new Workbook();
            sheet = workbook.Worksheets[0];
            column = 'A';
            row = 1;
            numberOfRecords = 0;
        }

        /// <summary>
        /// Sets the cursor and the return column together. Each record method first calls nextRow,
        /// so after setFirstColumnRow('B', 22) the next block's header row is 23.
        /// </summary>
        public void setFirstColumnRow(char column, int row)
        {
            this.column = column;
            this.row = row;
            this.firstcolumn = column;
            this.firstrow = row;
        }

        /// <summary>
        /// Moves only the cursor column. firstcolumn is unchanged, so the next block still returns
        /// to the old start column when it finishes.
        /// </summary>
        public void setColumn(char column)
        {
            this.column = column;
        }

        /// <summary>
        /// Shifts the column letter by places; for example 'C' with 2 gives 'E', and a negative
        /// count moves left.
        /// </summary>
        public void changeColumnForNumber(int places)
        {
            column = (char)(column + places);
        }

        //Save file
        public void Save(string path)
        {
            // The output format comes from the fixed ExcelVersion value passed here, not from the
            // extension of path.
            workbook.SaveToFile(path, (ExcelVersion)8);
        }

        //Open temlate file
        public void Open(string template_Path)
        {
            // The template path is appended to the application's base directory by plain string
            // concatenation, so it is resolved relative to that folder with no separator added.
            // Loading does not reset the cursor or the record counter.
            workbook.LoadFromFile(AppDomain.CurrentDomain.BaseDirectory + template_Path, (ExcelVersion)7);
            // All writes go through sheet, so it must point at the loaded file's first worksheet
            // rather than the one from the empty workbook.
            sheet = workbook.Worksheets[0];
        }

        //Move to the next column
        public void nextChar()
        {
            // Advances one letter, for example 'D' to 'E'. Record methods call this after every
            // cell.
            column += (char)1;
        }

        //Move to the previous column
        public void prevChar()
        {
            // Steps back one letter. Record methods use this to return from the column just past
            // the last written cell.
            column -= (char)1;
        }

        //Move to the next row
        public void nextRow()
        {
            row += 1;
        }

        //Move to the previous row
        public void prevRow()
        {
            row -= 1;
        }

        //Create one report record
        public void CreateOneRecord(LANTELIN_RecordForExcel record)
        {
            // The counter goes up before writing, so it reads 10 while the tenth block is written,
            // and the page-break test at the end fires for that block.
            numberOfRecords++;
            // The block starts one row below the cursor. Combined with the row the previous call
            // moves past, this leaves one empty row between blocks.
            nextRow();
            string row_str = Convert.ToString(row);
            // Remembers the block's left edge. It is used to return for the value row and as the
            // left end of the border, wrap and fill ranges.
            char saveColumn = column;
            // This local hides the field of the same name and holds this block's header row, which
            // is the top of the bordered range.
            var firstrow = row;
            //Object information and results
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[0].name;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[1].name;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[2].name;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[6].name;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = "Test mode";
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = "Test result";
            nextChar();
            // A null list adds no columns. An empty list also adds none, so blocks can differ in
            // width.
            if (record.test_result.parametars != null)
            {
                foreach (LANTELIN_ExcelRow parametar in record.test_result.parametars)
                {
                    // The unit is always bracketed on the same line, so an empty or null unit
                    // still yields a label such as "Flow []".
                    sheet.Range[$"{column}{row_str}"].Text = parametar.name + " [" + parametar.unit + "]";
                    nextChar();
                }
            }
            if (record.test_result.results != null)
            {
                foreach (LANTELIN_ExcelRow pass_fail_result in record.test_result.results)
                {
                    sheet.Range[$"{column}{row_str}"].Text = pass_fail_result.name + " [" + pass_fail_result.unit + "]";
                    nextChar();
                }
            }
            // SetRowHeight is called on the concrete XlsWorksheet. The header row gets a fixed
            // height of 28.
            XlsWorksheet sheet_xls = (XlsWorksheet)sheet;
            sheet_xls.SetRowHeight(row, 28);
            // Returning to the left edge before moving down keeps every value under its own label.
            column = saveColumn;
            nextRow();
            //Object values
            row_str = Convert.ToString(row);
            // The values use the same result indexes as the labels above (0, 1, 2, 6), in the same
            // order.
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[0].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[1].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[2].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[6].value;
            nextChar();

            // The mode cell shows results[7] alone when results[8] is the empty string; otherwise
            // the two are joined, so "A" and "B" give "A - B".
            if (record.header.results[8].value == "")
            {
                sheet.Range[$"{column}{row_str}"].Text = record.header.results[7].value;
                nextChar();
            }
            else
            {
                sheet.Range[$"{column}{row_str}"].Text = record.header.results[7].value + " - " + record.header.results[8].value;
                nextChar();
            }
            // The result cell maps status codes to text and color. VALIDNOK becomes red "FAIL" and
            // VALIDOK green "PASS"; NOTVALID and VALID keep their text in black. Any other code
            // leaves the cell empty, but the column still advances afterward, so later values stay
            // aligned.
            switch (record.header.results[9].value)
            {
                case "NOTVALID":
                    sheet.Range[$"{column}{row_str}"].Text = "NOTVALID";
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                    break;
                case "VALIDNOK":
                    sheet.Range[$"{column}{row_str}"].Text = "FAIL";
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Red;
                    break;
                case "VALID":
                    sheet.Range[$"{column}{row_str}"].Text = "VALID";
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                    break;
                case "VALIDOK":
                    sheet.Range[$"{column}{row_str}"].Text = "PASS";
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Green;
                    break;
                default:
                    break;
            }
            nextChar();
            if (record.test_result.parametars != null)
            {
                foreach (LANTELIN_ExcelRow parametar in record.test_result.parametars)
                {
                    // Values are written in the same list order as their labels, so reordering
                    // either loop alone would shift values under the wrong headers.
                    sheet.Range[$"{column}{row_str}"].Text = parametar.value;
                    nextChar();
                }
            }
            if (record.test_result.results != null)
            {
                foreach (LANTELIN_ExcelRow pass_fail_result in record.test_result.results)
                {
                    sheet.Range[$"{column}{row_str}"].Text = pass_fail_result.value;
                    // Uses the same color mapping as the result cell, but the text is the raw
                    // value. An unknown evaluation leaves the font color untouched.
                    switch (pass_fail_result.evaluation)
                    {
                        case "NOTVALID":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                            break;
                        case "VALIDNOK":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Red;
                            break;
                        case "VALID":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                            break;
                        case "VALIDOK":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Green;
                            break;
                        default:
                            break;
                    }
                    nextChar();
                }
            }
            // After the loops the column is one past the last cell. Stepping back gives the right
            // edge. Example: start at column A with the cursor on row 5, two parameters and one
            // result; header row 6 spans A to I, value row 7 spans A to I, and the range is
            // "A6:I7".
            prevChar();
            // Draws thin lines between all cells and a thick outline around the block. Wrap text
            // lets long labels and values break within the fixed-height rows.
            sheet.Range[$"{saveColumn}{firstrow}:{column}{row}"].BorderInside(LineStyleType.Thin);
            sheet.Range[$"{saveColumn}{firstrow}:{column}{row}"].BorderAround(LineStyleType.Thick);
            sheet.Range[$"{saveColumn}{firstrow}:{column}{row}"].Style.WrapText = true;
            sheet_xls.SetRowHeight(row, 28);
            // Fills only the header row gray, from the left edge to the right edge just computed.
            sheet.Range[$"{saveColumn}{firstrow}:{column}{firstrow}"].Style.Color = System.Drawing.Color.LightGray;
            // Returns to firstcolumn, not saveColumn, so a setColumn call made before this record
            // is not carried into the next one. In the example the cursor is now at A8, and the
            // next block's header lands on row 9.
            column = firstcolumn;
            nextRow();
            // After every tenth block one more row is skipped and a horizontal page break is added
            // there. For example, a tenth block ending on row 7 leaves the cursor at A9, the break
            // is added at A9, and the next header goes on row 10.
            if (numberOfRecords % 10 == 0)
            {
                nextRow();
                HPageBreaksCollection pb = sheet.HPageBreaks;
                pb.Add(sheet.Range[$"{column}{row}"]);
            }
        }

        //Create one report record with object location and customer IDs visibility
        public void CreateOneRecordWithObjectLocationCustomerIds(LANTELIN_RecordForExcel record)
        {
            // This variant shares the record counter with CreateOneRecord and keeps the same
            // layout, row heights and page-break rule. It only adds header results 3, 4 and 5 and
            // changes how units are shown.
            numberOfRecords++;
            nextRow();
            string row_str = Convert.ToString(row);
            char saveColumn = column;
            var firstrow = row;
            //Object information and results
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[0].name;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[1].name;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[2].name;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[3].name;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[4].name;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[5].name;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[6].name;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = "Test mode";
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = "Test result";
            nextChar();
            if (record.test_result.parametars != null)
            {
                foreach (LANTELIN_ExcelRow parametar in record.test_result.parametars)
                {
                    // A non-empty unit goes on a second line inside the cell, shown through wrap
                    // text. A null or empty unit leaves the bare name, with no brackets.
                    if (parametar.unit != null && parametar.unit != string.Empty)
                    {
                        sheet.Range[$"{column}{row_str}"].Text = parametar.name + "\n[" + parametar.unit + "]";
                        nextChar();
                    }
                    else
                    {
                        sheet.Range[$"{column}{row_str}"].Text = parametar.name;
                        nextChar();
                    }
                }
            }
            if (record.test_result.results != null)
            {
                foreach (LANTELIN_ExcelRow pass_fail_result in record.test_result.results)
                {
                    // Pass/fail labels follow the same unit rule as the parameters above.
                    if (pass_fail_result.unit != null && pass_fail_result.unit != string.Empty)
                    {
                        sheet.Range[$"{column}{row_str}"].Text = pass_fail_result.name + "\n[" + pass_fail_result.unit + "]";
                        nextChar();
                    }
                    else
                    {
                        sheet.Range[$"{column}{row_str}"].Text = pass_fail_result.name;
                        nextChar();
                    }
                }
            }
            XlsWorksheet sheet_xls = (XlsWorksheet)sheet;
            sheet_xls.SetRowHeight(row, 28);
            column = saveColumn;
            nextRow();
            //Object values
            row_str = Convert.ToString(row);
            // The values cover results 0 through 6 so they line up with the nine fixed labels.
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[0].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[1].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[2].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[3].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[4].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[5].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[6].value;
            nextChar();

            // Same mode rule as CreateOneRecord: results[7] alone, or joined with results[8] by "
            // - ".
            if (record.header.results[8].value == "")
            {
                sheet.Range[$"{column}{row_str}"].Text = record.header.results[7].value;
                nextChar();
            }
            else
            {
                sheet.Range[$"{column}{row_str}"].Text = record.header.results[7].value + " - " + record.header.results[8].value;
                nextChar();
            }

            // Same status mapping and colors as CreateOneRecord; an unmatched code leaves the cell
            // blank.
            switch (record.header.results[9].value)
            {
                case "NOTVALID":
                    sheet.Range[$"{column}{row_str}"].Text = "NOTVALID";
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                    break;
                case "VALIDNOK":
                    sheet.Range[$"{column}{row_str}"].Text = "FAIL";
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Red;
                    break;
                case "VALID":
                    sheet.Range[$"{column}{row_str}"].Text = "VALID";
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                    break;
                case "VALIDOK":
                    sheet.Range[$"{column}{row_str}"].Text = "PASS";
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Green;
                    break;
                default:
                    break;
            }
            nextChar();
            if (record.test_result.parametars != null)
            {
                foreach (LANTELIN_ExcelRow parametar in record.test_result.parametars)
                {
                    sheet.Range[$"{column}{row_str}"].Text = parametar.value;
                    nextChar();
                }
            }
            if (record.test_result.results != null)
            {
                foreach (LANTELIN_ExcelRow pass_fail_result in record.test_result.results)
                {
                    sheet.Range[$"{column}{row_str}"].Text = pass_fail_result.value;
                    switch (pass_fail_result.evaluation)
                    {
                        case "NOTVALID":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                            break;
                        case "VALIDNOK":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Red;
                            break;
                        case "VALID":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                            break;
                        case "VALIDOK":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Green;
                            break;
                        default:
                            break;
                    }
                    nextChar();
                }
            }
            // Finds the right edge and formats the block the same way as CreateOneRecord. The
            // wider fixed part only moves that edge further right.
            prevChar();
            sheet.Range[$"{saveColumn}{firstrow}:{column}{row}"].BorderInside(LineStyleType.Thin);
            sheet.Range[$"{saveColumn}{firstrow}:{column}{row}"].BorderAround(LineStyleType.Thick);
            sheet.Range[$"{saveColumn}{firstrow}:{column}{row}"].Style.WrapText = true;
            sheet_xls.SetRowHeight(row, 28);
            sheet.Range[$"{saveColumn}{firstrow}:{column}{firstrow}"].Style.Color = System.Drawing.Color.LightGray;
            column = firstcolumn;
            nextRow();
            if (numberOfRecords % 10 == 0)
            {
                // The page break follows the same every-tenth-block rule; the counter includes
                // blocks written by all the other variants.
                nextRow();
                HPageBreaksCollection pb = sheet.HPageBreaks;
                pb.Add(sheet.Range[$"{column}{row}"]);
            }
        }

        //Create one report record with translation
        public void CreateOneRecordWithTranslation(LANTELIN_RecordForExcel record)
        {
            // A new translator is made on each call. Only labels, mode values and here the header
            // names go through it; measured values are written as they are.
            TranslateFunctionClass translate = new TranslateFunctionClass();
            numberOfRecords++;
            nextRow();
            string row_str = Convert.ToString(row);
            char saveColumn = column;
            var firstrow = row;
            //Object information and results
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[0].name);
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[1].name);
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text =  translate.TranslateFunction(record.header.results[2].name);
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[6].name);
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction("Test mode");
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction("Test result");
            nextChar();
            if (record.test_result.parametars != null)
            {
                foreach (LANTELIN_ExcelRow parametar in record.test_result.parametars)
                {
                    // The unit is appended untranslated, and in brackets even when empty, as in
                    // CreateOneRecord.
                    sheet.Range[$"{column}{row_str}"].Text = translate.TranslateResultFunction(parametar.name) + " [" + parametar.unit + "]"; 
                    nextChar();
                }
            }
            if (record.test_result.results != null)
            {
                foreach (LANTELIN_ExcelRow pass_fail_result in record.test_result.results)
                {
                    sheet.Range[$"{column}{row_str}"].Text = translate.TranslateResultFunction(pass_fail_result.name) + " [" + pass_fail_result.unit + "]";
                    nextChar();
                }
            }
            XlsWorksheet sheet_xls = (XlsWorksheet)sheet;
            sheet_xls.SetRowHeight(row, 28);
            column = saveColumn;
            nextRow();
            //Object values
            row_str = Convert.ToString(row);
            // Object values are written untranslated, in the same result order as the labels.
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[0].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[1].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[2].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[6].value;
            nextChar();
            if (record.header.results[8].value == "")
            {
                // Each mode part is translated on its own, and the join with " - " happens after
                // translation.
                sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[7].value);
                nextChar();
            }
            else
            {
                sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[7].value) + " - " + translate.TranslateFunction(record.header.results[8].value);
                nextChar();
            }
            switch (record.header.results[9].value)
            {
                case "NOTVALID":
                    // The result texts in this variant are the literal words, not translated; only
                    // the last variant translates them.
                    sheet.Range[$"{column}{row_str}"].Text = "NOTVALID";
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                    break;
                case "VALIDNOK":
                    sheet.Range[$"{column}{row_str}"].Text = "FAIL";
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Red;
                    break;
                case "VALID":
                    sheet.Range[$"{column}{row_str}"].Text = "VALID";
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                    break;
                case "VALIDOK":
                    sheet.Range[$"{column}{row_str}"].Text = "PASS";
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Green;
                    break;
                default:
                    break;
            }
            nextChar();
            if (record.test_result.parametars != null)
            {
                foreach (LANTELIN_ExcelRow parametar in record.test_result.parametars)
                {
                    sheet.Range[$"{column}{row_str}"].Text = parametar.value;
                    nextChar();
                }
            }
            if (record.test_result.results != null)
            {
                foreach (LANTELIN_ExcelRow pass_fail_result in record.test_result.results)
                {
                    // Values and their colors follow the same rules as the untranslated variants.
                    sheet.Range[$"{column}{row_str}"].Text = pass_fail_result.value;
                    switch (pass_fail_result.evaluation)
                    {
                        case "NOTVALID":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                            break;
                        case "VALIDNOK":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Red;
                            break;
                        case "VALID":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                            break;
                        case "VALIDOK":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Green;
                            break;
                        default:
                            break;
                    }
                    nextChar();
                }
            }
            // The block is formatted and the page-break rule applied exactly as in
            // CreateOneRecord.
            prevChar();
            sheet.Range[$"{saveColumn}{firstrow}:{column}{row}"].BorderInside(LineStyleType.Thin);
            sheet.Range[$"{saveColumn}{firstrow}:{column}{row}"].BorderAround(LineStyleType.Thick);
            sheet.Range[$"{saveColumn}{firstrow}:{column}{row}"].Style.WrapText = true;
            sheet_xls.SetRowHeight(row, 28);
            sheet.Range[$"{saveColumn}{firstrow}:{column}{firstrow}"].Style.Color = System.Drawing.Color.LightGray;
            column = firstcolumn;
            nextRow();
            if (numberOfRecords % 10 == 0)
            {
                nextRow();
                HPageBreaksCollection pb = sheet.HPageBreaks;
                pb.Add(sheet.Range[$"{column}{row}"]);
            }
        }

        //Create one report record with translation, object location and customer IDs visibility
        public void CreateOneRecordWithTranslationAndObjectLocationCustomerIds(LANTELIN_RecordForExcel record)
        {
            // This variant combines the wider nine-column layout and second-line units with
            // translation. It also translates the result words and looks up the joined mode phrase
            // as a whole first.
            TranslateFunctionClass translate = new TranslateFunctionClass();
            numberOfRecords++;
            nextRow();
            string row_str = Convert.ToString(row);
            char saveColumn = column;
            var firstrow = row;
            //Object information and results
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[0].name);
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[1].name);
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[2].name);
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[3].name);
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[4].name);
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[5].name);
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[6].name);
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction("Test mode");
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction("Test result");
            nextChar();
            if (record.test_result.parametars != null)
            {
                foreach (LANTELIN_ExcelRow parametar in record.test_result.parametars)
                {
                    if (parametar.unit != null && parametar.unit != string.Empty)
                    {
                        // The parameter name is translated, but the unit on the second line is
                        // not. An empty or null unit leaves the translated name alone.
                        sheet.Range[$"{column}{row_str}"].Text = translate.TranslateResultFunction(parametar.name) + "\n[" + parametar.unit + "]";
                        nextChar();
                    }
                    else
                    {
                        sheet.Range[$"{column}{row_str}"].Text = translate.TranslateResultFunction(parametar.name);
                        nextChar();
                    }
                }
            }
            if (record.test_result.results != null)
            {
                foreach (LANTELIN_ExcelRow pass_fail_result in record.test_result.results)
                {
                    if (pass_fail_result.unit != null && pass_fail_result.unit != string.Empty)
                    {
                        sheet.Range[$"{column}{row_str}"].Text = translate.TranslateResultFunction(pass_fail_result.name) + "\n[" + pass_fail_result.unit + "]";
                        nextChar();
                    }
                    else
                    {
                        sheet.Range[$"{column}{row_str}"].Text = translate.TranslateResultFunction(pass_fail_result.name);
                        nextChar();
                    }
                }
            }
            XlsWorksheet sheet_xls = (XlsWorksheet)sheet;
            sheet_xls.SetRowHeight(row, 28);
            column = saveColumn;
            nextRow();
            //Object values
            row_str = Convert.ToString(row);
            // Object values stay untranslated, lined up under the nine translated labels.
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[0].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[1].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[2].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[3].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[4].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[5].value;
            nextChar();
            sheet.Range[$"{column}{row_str}"].Text = record.header.results[6].value;
            nextChar();
            if (record.header.results[8].value == "")
            {
                sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[7].value);
                nextChar();
            }
            else
            {
                // The joined mode phrase is looked up as a whole first. For parts "X" and "Y", "X
                // - Y" is translated as one string.
                string combine = record.header.results[7].value + " - " + record.header.results[8].value;
                string text_translation_result = translate.TranslateFunction(combine);
                // If the whole phrase comes back unchanged, each part is translated separately and
                // joined, so "X - Y" becomes Translate("X") + " - " + Translate("Y").
                if (combine == text_translation_result)
                {
                    sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction(record.header.results[7].value) + " - " + translate.TranslateFunction(record.header.results[8].value);
                    nextChar();
                }
                else
                {
                    sheet.Range[$"{column}{row_str}"].Text = text_translation_result;
                    nextChar();
                }
            }
            switch (record.header.results[9].value)
            {
                case "NOTVALID":
                    // The displayed word is translated, while the color still comes from the
                    // untranslated status code.
                    sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction("NOTVALID");
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                    break;
                case "VALIDNOK":
                    sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction("FAIL");
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Red;
                    break;
                case "VALID":
                    sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction("VALID");
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                    break;
                case "VALIDOK":
                    sheet.Range[$"{column}{row_str}"].Text = translate.TranslateFunction("PASS");
                    sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Green;
                    break;
                default:
                    break;
            }
            nextChar();
            if (record.test_result.parametars != null)
            {
                foreach (LANTELIN_ExcelRow parametar in record.test_result.parametars)
                {
                    sheet.Range[$"{column}{row_str}"].Text = parametar.value;
                    nextChar();
                }
            }
            if (record.test_result.results != null)
            {
                foreach (LANTELIN_ExcelRow pass_fail_result in record.test_result.results)
                {
                    sheet.Range[$"{column}{row_str}"].Text = pass_fail_result.value;
                    // Result values keep their raw text; only the font color depends on the
                    // evaluation.
                    switch (pass_fail_result.evaluation)
                    {
                        case "NOTVALID":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                            break;
                        case "VALIDNOK":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Red;
                            break;
                        case "VALID":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Black;
                            break;
                        case "VALIDOK":
                            sheet.Range[$"{column}{row_str}"].Style.Font.Color = System.Drawing.Color.Green;
                            break;
                        default:
                            break;
                    }
                    nextChar();
                }
            }
            // The block is bordered and filled the same way, and the shared counter decides the
            // page break as in the other three writers.
            prevChar();
            sheet.Range[$"{saveColumn}{firstrow}:{column}{row}"].BorderInside(LineStyleType.Thin);
            sheet.Range[$"{saveColumn}{firstrow}:{column}{row}"].BorderAround(LineStyleType.Thick);
            sheet.Range[$"{saveColumn}{firstrow}:{column}{row}"].Style.WrapText = true;
            sheet_xls.SetRowHeight(row, 28);
            sheet.Range[$"{saveColumn}{firstrow}:{column}{firstrow}"].Style.Color = System.Drawing.Color.LightGray;
            column = firstcolumn;
            nextRow();
            if (numberOfRecords % 10 == 0)
            {
                nextRow();
                HPageBreaksCollection pb = sheet.HPageBreaks;
                pb.Add(sheet.Range[$"{column}{row}"]);
            }
        }

        //Fill the information
        public void FillInfo(string type, string serial, System.Globalization.CultureInfo localCulture)
        {
            // Writes the translated type at E8, the serial at E17 and today's date at O20. Each
            // write goes through setFirstColumnRow, so the cursor and the return column are left
            // at O20 and later records start there unless they are set again.
            TranslateFunctionClass translate = new TranslateFunctionClass();
            // Today's date is formatted with the given culture's short date pattern and that
            // culture's formatting rules.
            string date = DateTime.Now.ToString(localCulture.DateTimeFormat.ShortDatePattern, localCulture);
            //type
            setFirstColumnRow('E', 8);
            sheet.Range[$"{column}{row}"].Text = translate.TranslateFunction(type);
            //serial
            setFirstColumnRow('E', 17);
            sheet.Range[$"{column}{row}"].Text = serial;
            //date
            setFirstColumnRow('O', 20);
            sheet.Range[$"{column}{row}"].Text = date;
        }

        //Fill the information
        public void FillInfoDateDifferent(string type, string serial, string calib_date, System.Globalization.CultureInfo localCulture)
        {
            // Same as FillInfo, except the report date goes to N20 instead of O20 and a
            // calibration date can be added at E20.
            TranslateFunctionClass translate = new TranslateFunctionClass();
            string date, dateCalib;
            date = DateTime.Now.ToString(localCulture.DateTimeFormat.ShortDatePattern, localCulture);
            // Starts empty, so when parsing fails the E20 write below is skipped and any template
            // content there is kept.
            dateCalib = "";
            try
            {
                // The calibration date must be exactly in day/month/two-digit-year form with
                // slashes, for example "05/03/24", whatever the culture's date separator. It is
                // re-shown in the caller's short date pattern. Any other form, or a null, leaves it
                // empty.
                dateCalib = DateTime.ParseExact(calib_date, "dd'/'MM'/'yy", localCulture).ToString(localCulture.DateTimeFormat.ShortDatePattern, localCulture);
            }
            catch
            { }
            //type
            setFirstColumnRow('E', 8);
            // The type is translated; the serial and both dates are written as given or as
            // formatted.
            sheet.Range[$"{column}{row}"].Text = translate.TranslateFunction(type);
            //serial
            setFirstColumnRow('E', 17);
            sheet.Range[$"{column}{row}"].Text = serial;
            //date
            if (!string.IsNullOrEmpty(dateCalib))
            {
                // Reached only when parsing gave a non-empty date.
                setFirstColumnRow('E', 20);
                sheet.Range[$"{column}{row}"].Text = dateCalib;
            }
            //date report
            setFirstColumnRow('N', 20);
            // The last setFirstColumnRow leaves the cursor and the return column at N20, which
            // affects where the next record is placed.
            sheet.Range[$"{column}{row}"].Text = date;
        }

        //Fill the serial
        public void FillSerial(string serial)
        {
            //serial
            setFirstColumnRow('E', 17);
            // Writes only the serial at E17, which also leaves the cursor and the return column at
            // E17.
            sheet.Range[$"{column}{row}"].Text = serial;
        }
    }
}
