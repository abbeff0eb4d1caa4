// Stand-in for the warehouse server, written from the client's callers: the tables it answers from.
//
// The data file (UTF-8) holds sections "[name]"; the first line after one is the tab-separated column
// names, the following lines are tab-separated rows. Blank lines and lines starting with '#' are skipped.
// Add/Update change the tables in memory only; the file is never rewritten. Posts go to the journal.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace WarehouseServer
{
    public class Table : List<Row>
    {
        public string Name { get; }
        public List<string> Columns { get; }
        public Table(string name, IEnumerable<string> columns) { Name = name; Columns = columns.ToList(); }
    }

    public class Row
    {
        readonly Table table;
        readonly Dictionary<string, string> cells = new Dictionary<string, string>();
        public Row(Table table) { this.table = table; }

        /// <summary>A cell ("" when empty); an unknown column is an error.</summary>
        public string this[string column]
        {
            get { Check(column); string v; return cells.TryGetValue(column, out v) ? v : ""; }
            set { Check(column); cells[column] = value ?? ""; }
        }

        public int Int(string column) { int n; return int.TryParse(this[column].Trim(), out n) ? n : 0; }

        void Check(string column)
        {
            if (!table.Columns.Contains(column))
                throw new KeyNotFoundException("table [" + table.Name + "] has no column '" + column + "'");
        }
    }

    public class Data
    {
        readonly Dictionary<string, Table> tables = new Dictionary<string, Table>();
        public string JournalPath { get; set; }

        /// <summary>Loads the data file; the journal defaults to journal.txt beside it.</summary>
        public Data(string path, string journalPath = null)
        {
            path = Path.GetFullPath(path);
            JournalPath = journalPath ?? Path.Combine(Path.GetDirectoryName(path), "journal.txt");
            Table table = null;
            string pending = null;   // a [name] seen, its column line not yet
            var lines = File.ReadAllLines(path, Encoding.UTF8);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                string where = path + ":" + (i + 1) + ": ";
                if (line.Trim() == "" || line.StartsWith("#")) continue;
                if (line.StartsWith("[") && line.TrimEnd().EndsWith("]"))
                {
                    if (pending != null) throw new FormatException(where + "[" + pending + "] has no column line");
                    pending = line.Trim().Trim('[', ']');
                    if (tables.ContainsKey(pending)) throw new FormatException(where + "table [" + pending + "] twice");
                    continue;
                }
                string[] cells = line.Split('\t');
                if (pending != null)
                {
                    tables[pending] = table = new Table(pending, cells.Select(c => c.Trim()));
                    pending = null;
                    continue;
                }
                if (table == null) throw new FormatException(where + "a line before the first [table]");
                if (cells.Length > table.Columns.Count)
                    throw new FormatException(where + cells.Length + " cells, [" + table.Name + "] has " + table.Columns.Count + " columns");
                var row = new Row(table);
                for (int c = 0; c < cells.Length; c++) row[table.Columns[c]] = cells[c];
                table.Add(row);
            }
            if (pending != null) throw new FormatException(path + ": [" + pending + "] has no column line");
        }

        public Table Table(string name)
        {
            Table t;
            if (!tables.TryGetValue(name, out t)) throw new KeyNotFoundException("the data file has no table [" + name + "]");
            return t;
        }

        /// <summary>The first row whose column equals value, or null.</summary>
        public Row Find(string table, string column, string value) => Table(table).FirstOrDefault(r => r[column] == value);

        public List<Row> Where(string table, string column, string value) => Table(table).Where(r => r[column] == value).ToList();

        public List<Row> Where(string table, Func<Row, bool> match) => Table(table).Where(match).ToList();

        /// <summary>Appends a row; columns not given are "".</summary>
        public Row Add(string table, IDictionary<string, string> values)
        {
            var t = Table(table);
            var row = new Row(t);
            foreach (var kv in values) row[kv.Key] = kv.Value;
            t.Add(row);
            return row;
        }

        /// <summary>Sets column to value in every matching row; returns how many rows changed.</summary>
        public int Update(string table, Func<Row, bool> match, string column, string value)
        {
            var rows = Where(table, match);
            foreach (var r in rows) r[column] = value;
            return rows.Count;
        }

        /// <summary>Appends "yyyy-MM-dd HH:mm:ss TAB line" to the journal file.</summary>
        public void Journal(string line) =>
            File.AppendAllText(JournalPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + line + "\n", new UTF8Encoding(false));
    }
}
