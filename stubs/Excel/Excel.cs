// Stand-in for Excel (a host program reached through Microsoft.Office.Interop.Excel): the members
// ExportDataToExcel uses. It keeps the cells written through Cells[row, col], and SaveCopyAs writes
// them as tab-separated lines (one line per row, from row 1 and column 1).
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
	public interface Application
	{
		string DefaultFilePath { set; }
		bool DisplayAlerts { set; }
		int SheetsInNewWorkbook { set; }
		Workbooks Workbooks { get; }
		Range Cells { get; }
		void Quit();
	}

	public class ApplicationClass : Application
	{
		private readonly Range _cells = new Range();

		public string DefaultFilePath { set { } }
		public bool DisplayAlerts { set { } }
		public int SheetsInNewWorkbook { set { } }
		public Workbooks Workbooks { get { return new Workbooks(_cells); } }
		public Range Cells { get { return _cells; } }
		public void Quit() { }
	}

	public class Workbooks
	{
		private readonly Range _cells;

		internal Workbooks(Range cells)
		{
			_cells = cells;
		}

		public Workbook Add(object Template)
		{
			return new Workbook(_cells);
		}
	}

	public class Workbook
	{
		private readonly Range _cells;

		internal Workbook(Range cells)
		{
			_cells = cells;
		}

		public void SaveCopyAs(object Filename)
		{
			List<string> lines = new List<string>();
			foreach (List<string> row in _cells.Rows) lines.Add(string.Join("\t", row));
			File.WriteAllLines((string)Filename, lines);
		}

		public void Close(object SaveChanges) { }
	}

	public class Range
	{
		internal readonly List<List<string>> Rows = new List<List<string>>();

		public object this[object RowIndex, object ColumnIndex]
		{
			set
			{
				int row = (int)RowIndex, col = (int)ColumnIndex;
				while (Rows.Count < row) Rows.Add(new List<string>());
				while (Rows[row - 1].Count < col) Rows[row - 1].Add("");
				Rows[row - 1][col - 1] = System.Convert.ToString(value);
			}
		}
	}
}
