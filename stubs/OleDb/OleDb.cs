// Stand-in for System.Data.OleDb, compiled into the site off Windows: Mono's OleDb throws on Open
// and there is no Excel provider here. It is not OLE DB: only the members that Stu_marks.aspx.cs
// calls. It reads the workbook named by the connection string's Data Source and the sheet named
// in the query ("select * from [Sheet1$]") with ExcelDataReader, the first row taken as headers.
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    internal class OleDbConnection
    {
        readonly string path;

        public OleDbConnection(string connectionString)
        {
            path = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
        }

        internal Stream Workbook { get; private set; }

        public void Open()
        {
            Workbook = File.OpenRead(path);
        }

        public void Close()
        {
            Workbook.Close();
        }
    }

    internal class OleDbCommand
    {
        readonly string sheet;
        readonly OleDbConnection connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            sheet = Regex.Match(cmdText, @"\[(.*)\$\]").Groups[1].Value;
            this.connection = connection;
        }

        public OleDbDataReader ExecuteReader()
        {
            IExcelDataReader excel = ExcelReaderFactory.CreateReader(connection.Workbook);
            while (excel.Name != sheet)
            {
                if (!excel.NextResult()) throw new InvalidOperationException("The workbook has no sheet " + sheet + ".");
            }
            excel.Read(); // the headers
            return new OleDbDataReader(excel);
        }
    }

    internal class OleDbDataReader
    {
        readonly IExcelDataReader excel;

        internal OleDbDataReader(IExcelDataReader excel)
        {
            this.excel = excel;
        }

        public object this[int ordinal]
        {
            get { return excel.GetValue(ordinal) ?? DBNull.Value; }
        }

        public bool Read()
        {
            return excel.Read();
        }
    }
}
