/*
 * Exercises ExportFileTool's two Excel exports and CfgFile.Save. Each export runs inside Ui.Run
 * with its output path queued in Ui.Files. The test then reopens the written file with ClosedXML,
 * or reads its lines, to check what landed in which cell. Grid builds the shared input: four
 * columns, one of them hidden, and two rows.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using ClosedXML.Excel;
using PRIRALIO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Export of a screen's grid to Excel, and the command file of the parameter screens.
    /// </summary>
    public class ExportTests
    {
        private static DataGridView Grid()
        {
            // AllowUserToAddRows is off so the grid holds exactly the two rows added below, with
            // no blank new-row at the end.
            DataGridView grid = new DataGridView { AllowUserToAddRows = false };
            grid.Columns.Add("Item", "Item");
            grid.Columns.Add("Hidden", "Hidden");
            grid.Columns.Add("Time", "time");
            grid.Columns.Add("Value", "Value");
            // The hidden column sits between Item and Time, so skipping it in the export shifts
            // every later column one place left.
            grid.Columns["Hidden"].Visible = false;
            grid.Rows.Add("Energy", "x", "2/3/2020 10:15", "12.5 kWh");
            grid.Rows.Add("Voltage", "y", "2/3/2020 10:30", "230.1 V");
            return grid;
        }

        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
        }

        [Fact]
        public void SaveToExcel_writes_the_visible_columns_and_rows_to_the_file_picked()
        {
            string file = TempFile(".xlsx");
            Ui.Files.Enqueue(file);
            Ui.Run(() => ExportFileTool.SaveToExcel(Grid()));
            using (FileStream stream = File.OpenRead(file))
            using (XLWorkbook book = new XLWorkbook(stream))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                // Headers come from HeaderText, so the Time column appears as lower-case time in
                // column 2. Cell (3,3) is the second row's Value. Column 4 stays empty because the
                // hidden column was left out.
                Assert.Equal("Item", sheet.Cell(1, 1).GetString());
                Assert.Equal("time", sheet.Cell(1, 2).GetString());
                Assert.Equal("230.1 V", sheet.Cell(3, 3).GetString());
                Assert.True(sheet.Cell(1, 4).IsEmpty());
            }
            Assert.Equal("ExportOK", Ui.Messages[0]);
            File.Delete(file);
        }

        [Fact]
        public void SaveToExcel_refuses_an_empty_grid()
        {
            // A grid with no rows produces a single message, and no file is queued for it.
            Ui.Run(() => ExportFileTool.SaveToExcel(new DataGridView()));
            Assert.Single(Ui.Messages);
            Assert.Equal(0, Ui.Files.Count);
        }

        [Fact]
        public void SaveToExcel_Pak_writes_the_load_profile_report_with_date_and_time_apart()
        {
            string file = TempFile(".xls");
            Ui.Files.Enqueue(file);
            ExportFileTool.MeterNo = "12345678";
            // Under Mono, Marshal.ReleaseComObject refuses the stand-in's objects after the file is saved.
            Ui.Run(() => Assert.Throws<ArgumentException>(() => ExportFileTool.SaveToExcel_Pak(Grid())));
            using (FileStream stream = File.OpenRead(file))
            using (XLWorkbook book = new XLWorkbook(stream))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                // The load profile sheet puts the serial number in B5, its headers on row 14 and
                // data from row 15. There 2/3/2020 10:15 is split into a 2-3-2020 date and a 10:15
                // time.
                Assert.Equal("Meter Serial No.:12345678", sheet.Cell(5, 2).GetString());
                Assert.Equal(new[] { "Item", "Date", "Time(Hrs)", "Value" }, new[] { sheet.Cell(14, 1).GetString(), sheet.Cell(14, 2).GetString(), sheet.Cell(14, 3).GetString(), sheet.Cell(14, 4).GetString() });
                Assert.Equal("2-3-2020", sheet.Cell(15, 2).GetString());
                Assert.Equal("10:15", sheet.Cell(15, 3).GetString());
            }
            File.Delete(file);
        }

        [Fact]
        public void CfgFile_Save_writes_the_command_lines_to_the_file_picked()
        {
            string file = TempFile(".cfg");
            Ui.Files.Enqueue(file);
            ArrayList lines = new ArrayList { "#Clear data", "#*00090000000000FF0100*0F00" };
            Ui.Run(() => new CfgFile().Save(lines));
            // Each ArrayList element is written as one line, in order.
            Assert.Equal(new[] { "#Clear data", "#*00090000000000FF0100*0F00" }, File.ReadAllLines(file));
            File.Delete(file);
        }
    }
}
