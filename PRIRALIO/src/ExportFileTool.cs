/*
 * Exports the visible contents of a DataGridView to files in four ways. It can write
 * comma-separated text directly, build a formatted .xls load profile report through Excel COM
 * automation, dump a DataTable as XML, or build an .xlsx or .csv file with Aspose.Cells. The text,
 * XML and COM paths skip hidden columns, rows and cells, while the Aspose path skips only hidden
 * columns. The static calibration strings are read only by SaveToExcel_Pak, so callers set them
 * first or the report shows bare labels. ExportExcelWithAspose runs without any dialog and returns
 * a bool, which SaveToExcel(DataGridView) turns into a message.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Aspose.Cells;
using System.Drawing;

namespace PRIRALIO
{
    class ExportFileTool
    {
        #region Calibration Data
        /// <summary>
        /// Header values for SaveToExcel_Pak; being static, they are shared process-wide and start
        /// empty.
        /// </summary>
        public static string Consumer = string.Empty;
        public static string MeterNo = string.Empty;
        public static string MeterType = string.Empty;
        public static string Programmer = string.Empty;
        public static string CurrentDate = string.Empty;
        public static string CurrentTime = string.Empty;
        public static string CurrentSeason = string.Empty;
        #endregion

        #region Excel文件相关
        /// <summary>
        /// Writes comma-separated text to the given path, deleting any existing file first; the
        /// first line holds the HeaderText of each visible column.
        /// </summary>
        public static void SaveToExcel(DataGridView dataGridView, string strName)
        {
            if (File.Exists(strName))
                File.Delete(strName);
            StreamWriter tw = File.CreateText(strName);//创建Excel文件的流对象  
            string data = string.Empty;
            foreach (DataGridViewColumn dgvc in dataGridView.Columns)
            {
                if (!dgvc.Visible) continue;
                data += dgvc.HeaderText + ",";
            }
            // Substring drops the trailing comma; when nothing visible was added, data is empty
            // and Substring(0, -1) throws ArgumentOutOfRangeException.
            tw.WriteLine(data.Substring(0, data.Length - 1));
            foreach (DataGridViewRow dgvr in dataGridView.Rows)
            {
                if (!dgvr.Visible) continue;
                data = string.Empty;
                foreach (DataGridViewCell dgvc in dgvr.Cells)
                {
                    if (!dgvc.Visible) continue;
                    string value="";
                    if (dgvc.Value != null)  
                        value = dgvc.Value.ToString();
                    
                    // Only the exact two-character sequence \n\r becomes a space; a lone \n or
                    // \r\n pairs are written unchanged.
                    if (value.Contains("\n\r"))
                        value = value.Replace("\n\r", " ");

                    // Quoting happens only when a comma is present: a,"b" becomes "a,""b""" with
                    // inner quotes doubled, while a value with quotes but no comma is written as
                    // is.
                    if (value.Contains(","))
                        value = "\"" + value.Replace("\"", "\"\"") + "\"";

                    data += value + ",";
                }
                tw.WriteLine(data.Substring(0, data.Length - 1));
            }
            tw.Close();
            Language lang = new Language();
            MessageBox.Show(lang.GetLanguage("ExportOK"));
        }
        /// <summary>
        /// Builds a fixed layout cell by cell: the row 2 title goes in column D and row 3 holds the
        /// section label. Rows 4 to 10 are numbered 1 to 7 with the calibration strings, and rows
        /// 11 and 12 are left empty. Row 13 holds the data title, row 14 the headers, and data
        /// starts at row 15.
        /// </summary>
        public static void SaveToExcel_Pak(DataGridView dataGridView)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Execl files (*.xls)|*.xls";
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CreatePrompt = false;
            saveFileDialog.Title = "Export Excel";
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;
            string strName = saveFileDialog.FileName;
            object missing = System.Reflection.Missing.Value;
            Excel.Application app = new Excel.Application();  //第1步：打开应用程序交互接口
            Excel.Workbooks workbooks = app.Workbooks;  //第2步：定义Excel工作簿
            Excel.Workbook workbook = workbooks.Add(missing); //第3步：为当前打开的workbook
            Excel.Worksheet worksheet = (Excel.Worksheet)workbook.ActiveSheet; //假如有几个sheet的话，这里默认为第一个sheet  
            //*****************************Header*******************

            int count = 2;
            app.Cells[count++, 4] = "Load Profile Report";

            app.Cells[count++, 2] = "Meter Informantion";

            app.Cells[count, 1] = "1";
            app.Cells[count++, 2] = "Consumer Identification:" + Consumer;

            app.Cells[count, 1] = "2";
            app.Cells[count++, 2] = "Meter Serial No.:" + MeterNo;

            app.Cells[count, 1] = "3";
            app.Cells[count++, 2] = "Meter Type:" + MeterType;

            app.Cells[count, 1] = "4";
            app.Cells[count++, 2] = "Programmer Identification:" + Programmer;

            app.Cells[count, 1] = "5";
            app.Cells[count++, 2] = "Current Date:" + CurrentDate;

            app.Cells[count, 1] = "6";
            app.Cells[count++, 2] = "Current Time:" + CurrentTime;

            app.Cells[count, 1] = "7";
            app.Cells[count++, 2] = "Current Season:" + CurrentSeason;

            app.Cells[13, 1] = "Revenue Data(Load Profile)";

            //*****************************Body*******************
            int columnCount = 0;
            count = 14; 

            // The ranges are addressed through row 14, but ColumnWidth sets the whole column and
            // RowHeight the whole row.
            app.get_Range("D" + count.ToString(),missing).RowHeight = 40;

            app.get_Range("B" + count.ToString(),missing).ColumnWidth = 10;
            app.get_Range("C" + count.ToString(),missing).ColumnWidth = 10;
            app.get_Range("D" + count.ToString(),missing).ColumnWidth = 12;
            app.get_Range("E" + count.ToString(),missing).ColumnWidth = 12;
            app.get_Range("F" + count.ToString(),missing).ColumnWidth = 12;
            app.get_Range("G" + count.ToString(),missing).ColumnWidth = 12;

            app.get_Range("D" + count.ToString(), missing).WrapText = true;
            app.get_Range("E" + count.ToString(), missing).WrapText = true;
            app.get_Range("F" + count.ToString(),missing).WrapText = true;
            app.get_Range("G" + count.ToString(), missing).WrapText = true;

            foreach ( DataGridViewColumn dgvc in  dataGridView.Columns)
            {
                if (!dgvc.Visible) continue;
                columnCount++;

                // A column whose header is "time" in any letter case takes two cells, Date and
                // Time(Hrs), so every later header moves one column to the right.
                if (dgvc.HeaderText.ToLower() == "time")
                {
                    app.Cells[count, columnCount++] = "Date";
                    app.Cells[count, columnCount] = "Time(Hrs)";
                }
                else
                {
                    app.Cells[count, columnCount] = dgvc.HeaderText;
                }
            }
            
            count = count + 1;
            
            foreach (DataGridViewRow dgvr in dataGridView.Rows)
            {
                // Reset before the visibility check, so each written row numbers its cells from
                // column 1.
                columnCount = 0;
                if (!dgvr.Visible) continue;
                foreach (DataGridViewCell dgvc in dgvr.Cells)
                {
                    if (!dgvc.Visible) continue;
                    columnCount++;
                    string value ="";
                    if( dgvc.Value !=null )
                        value =dgvc.Value.ToString() ;
                    
                    // The split is chosen by position, not name. It works only when the "time"
                    // column is the second visible column and its value has a space, for example
                    // "2/3/2020 10:15" gives "2-3-2020" and "10:15". A value with no space leaves
                    // the Time(Hrs) cell empty.
                    if(columnCount == 2)
                    {
                        string[] parts = value.Split(' ');
                        app.Cells[count, columnCount++] = "'" + parts[0].Replace('/', '-');
                        app.Cells[count, columnCount] = "'" + (parts.Length > 1 ? parts[1] : "");                        
                    }
                    else
                    {
                        // The leading apostrophe makes Excel keep the value as text, so numbers
                        // and dates are not converted.
                        app.Cells[count, columnCount] = "'" + value;
                    }
                    
                }
                count = count + 1;
            }
            #region ****************************调整表格格式************************
            //边框样式应用于工作表中的区域
            app.get_Range("A14", "G" + ( count -1).ToString()).Borders.LineStyle= Excel.XlLineStyle.xlContinuous;   
            //设置整个文件字体
            app.get_Range("A1", "G14").Font.Bold = true;
            // Borders and centring cover A14 down to count - 1, the last data row; with no visible
            // rows, count - 1 is 14 and only the header row is covered.
            app.get_Range("A14", "G" + (count - 1).ToString()).HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter; 
            // 设置前14行字体样式，Arial适合于英文显示，若想显示中文，请使用隶书或黑体等，
            app.get_Range("A1", "G14").Font.Name="Times New Roman";  //若有数据重叠，尝试修改row height
            // Rows 1 to 14 use Times New Roman and data rows from 15 use Arial; every format range
            // stops at column G.
            app.get_Range("A15", "G" + (count - 1).ToString()).Font.Name = "Arial";
            app.get_Range("A1", "G" + (count - 1).ToString()).Font.Size = 10f;

            app.get_Range("A2", "G2").MergeCells = true; 
            app.get_Range("A2", "G2").Font.Size = 16f; 
            app.get_Range("A2", "G2").HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter; 
            app.get_Range("A2", "G2").Font.Underline = true;
            app.get_Range("A2", missing).RowHeight = 20; //设置整行宽度

            app.get_Range("B3").Font.Size = 12f;
            app.get_Range("B3").Font.Underline = true;
            
            // A 2-point row 12 leaves a thin gap between the meter information and the data title.
            app.get_Range("A12",missing).RowHeight = 2f;

            app.get_Range("A13", "G13").MergeCells = true;
            app.get_Range("A13", "G13").Font.Size = 12.0;
            app.get_Range("A13", "G13").HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter;
            app.get_Range("A13", "G13").Font.Underline = true;

            app.get_Range("A13", missing).RowHeight = 20;

            app.get_Range("D14", "G14").Interior.Color = (int)Excel.XlRgbColor.rgbYellow;
            #endregion
            
            //**********************显示效果*******************
            workbook.SaveAs(strName, Excel.XlFileFormat.xlExcel8, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
            //close and release
            workbook.Close(false, missing, missing);
            // After SaveAs wrote the file as xlExcel8, the Excel 97-2003 .xls format, the code
            // closes the workbook without saving again, quits Excel and releases each COM
            // reference, then calls GC.Collect so the Excel process can end.
            workbooks.Close();
            app.Quit();
            System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(workbooks);
            System.Runtime.InteropServices.Marshal.ReleaseComObject(app);
            GC.Collect();
            Language lang = new Language();
            MessageBox.Show(lang.GetLanguage("ExportOK"));
        }
        #endregion

        #region 导出XML文件
        /// <summary>
        /// Writes the visible cells as strings into a DataTable whose columns are named by each
        /// visible column's Name, not HeaderText; two visible columns with the same Name make
        /// Columns.Add throw DuplicateNameException.
        /// </summary>
        public static void SaveToXML(DataGridView dataGridView)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "XML files (*.xml)|*.xml";
            saveFileDialog.FilterIndex = 0;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CreatePrompt = false;
            saveFileDialog.Title = "Export XML";
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;
            string strName = saveFileDialog.FileName;
            DataTable dt = new DataTable();
            foreach (DataGridViewColumn dgvc in dataGridView.Columns)
            {
                if (!dgvc.Visible)
                    continue;
                dt.Columns.Add(dgvc.Name);
            }
            //***********导出可显示的列（对应于DataGridView中的值）*************
            foreach (DataGridViewRow dgvr in dataGridView.Rows)
            {
                if (!dgvr.Visible) continue;
                DataRow row = dt.NewRow();
                int index = 0;
                foreach (DataGridViewCell dgvc in dgvr.Cells)
                {
                    if (!dgvc.Visible)
                        continue;
                    string value="";
                    if( dgvc.Value !=null )
                        value =dgvc.Value.ToString() ;
                    // Cells are stored by their position among visible cells, which follows the
                    // same column order used to build dt.
                    row[index] = value;
                    index++;
                }
                dt.Rows.Add(row);
            }
            // WriteXml needs a table name; MeterData becomes the element name of each written row.
            dt.TableName = "MeterData";
            dt.WriteXml(strName);
        }
        #endregion

        static MyDlg dlg = new MyDlg();

        #region SaveToExcelWithAspose
        /// <summary>
        /// Refuses a grid with no rows, then asks for an .xlsx or .csv name and passes it unchanged
        /// to ExportExcelWithAspose; a false result and any exception both end in an error dialog.
        /// </summary>
        public static void SaveToExcel(DataGridView dgv)
        {
            Language lang = new Language();
            if (dgv.Rows.Count == 0)
            {
                // Commas in the localized message are turned into exclamation marks before it is
                // shown.
                MessageBox.Show(lang.GetLanguage("DataNotValid").Replace(",", "!"));
            }
            else
            {
                try
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = "Execl files (*.xlsx)|*.xlsx|CSV files (*.csv)|*.csv";
                    saveFileDialog.FilterIndex = 0;
                    saveFileDialog.RestoreDirectory = true;
                    saveFileDialog.CreatePrompt = false;
                    saveFileDialog.Title = "Export Files";
                    if (saveFileDialog.ShowDialog() != DialogResult.OK)
                        return;
                    string strName = saveFileDialog.FileName;

                    if (ExportExcelWithAspose(dgv, strName))
                        dlg.InfoDlg(lang.GetLanguage("ExportOK"));
                    else
                        dlg.ErrorDlg(lang.GetLanguage("ExportError"));
                }
                catch (Exception ex)
                {
                    dlg.ErrorDlg(ex.Message);
                }
            }
        }
        /// <summary>
        /// Puts the header at sheet row 0 and grid row j at sheet row 1 + j, packing visible
        /// columns side by side; hidden rows are still written. Any exception is swallowed and
        /// returned as false.
        /// </summary>
        public static bool ExportExcelWithAspose(DataGridView dataGridView, String strName)
        {
            try
            {
                // Stops only when both counts are zero; a grid with columns but no rows still
                // produces a header-only file.
                if (dataGridView.Columns.Count == 0 && dataGridView.Rows.Count == 0)
                {
                    MessageBox.Show("数据为空");
                    return false;
                }
                Workbook book = new Workbook(); //工作簿 
                Worksheet sheet = book.Worksheets[0]; //工作表 
                Cells cells = sheet.Cells;//单元格 

                //样式1
                Style style1 = book.Styles[book.Styles.Add()];//新增样式 
                // style1 gives thin borders on all four sides, centred Arial 11 text and a solid
                // light gray fill; it is registered in the workbook and set on both header and
                // data cells.
                style1.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;//边框 
                style1.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
                style1.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
                style1.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
                style1.HorizontalAlignment = TextAlignmentType.Center;//文字居中 
                style1.Font.Name = "Arial";//文字字体 
                style1.Pattern = BackgroundType.Solid;
                style1.ForegroundColor = Color.LightGray;//背景颜色 
                style1.Font.Size = 11;//文字大小 
                //列名
                int rowCount = dataGridView.Rows.Count;
                int columnNum = 0;
                //循环将读取的数据类型数据放到单元格中 
                for (int i = 0; i < dataGridView.Columns.Count; i++)
                {
                    if (dataGridView.Columns[i].Visible)
                    {
                        cells[0, columnNum].PutValue(dataGridView.Columns[i].HeaderText);
                        cells[0, columnNum].SetStyle(style1);
                        columnNum++;
                    }
                }

                // The background of the shared style is switched to white before it is set on the
                // data cells.
                style1.ForegroundColor = Color.White;//背景颜色 

                //数据
                for (int j = 0; j < rowCount; j++)
               {
                    columnNum = 0;
                    for (int k = 0; k < dataGridView.Columns.Count; k++)
                    {
                        if (dataGridView.Columns[k].Visible)
                        {
                            // Cells[k] uses the same index as Columns[k], so the cell taken is the
                            // one under the visible column; a null value is written as an empty
                            // string.
                            if (dataGridView.Rows[j].Cells[k].Value == null)
                                cells[1 + j, columnNum].PutValue("");
                            else
                                cells[1 + j, columnNum].PutValue(dataGridView.Rows[j].Cells[k].Value.ToString());
                            cells[1 + j, columnNum].SetStyle(style1);
                            columnNum = columnNum + 1;
                        }
                    }
                }
                // AutoFitColumns sizes each column to its widest written value before the file is
                // saved.
                sheet.AutoFitColumns();//自适应宽度 
                book.Save(strName);//保存文件 
                GC.Collect();
            }
            catch(Exception )
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
