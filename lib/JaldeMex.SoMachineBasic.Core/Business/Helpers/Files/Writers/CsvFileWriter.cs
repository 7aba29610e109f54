using System;
using System.IO;
using System.Linq;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files.Writers
{
    /// <summary>
    /// Writes a CSV file, a line of fields at a time (separated by semicolons, quoted when they hold one).
    /// </summary>
    public class CsvFileWriter : IDisposable
    {
        private const char Separator = ';';
        private readonly StreamWriter _writer;

        public CsvFileWriter(string path, Encoding encoding, bool overwrite)
        {
            try
            {
                this._writer = new StreamWriter(path, !overwrite, encoding);
            }
            catch (IOException)
            {
                this._writer = null;
            }
            catch (UnauthorizedAccessException)
            {
                this._writer = null;
            }
        }

        /// <summary>Gets a value indicating whether the file could be opened.</summary>
        public bool IsReady
        {
            get { return this._writer != null; }
        }

        /// <summary>Writes a line of fields.</summary>
        public void WriteLine(string[] fields)
        {
            this._writer.WriteLine(string.Join(Separator.ToString(), fields.Select(f =>
                (f ?? string.Empty).IndexOfAny(new[] { Separator, '"' }) >= 0 ? "\"" + f.Replace("\"", "\"\"") + "\"" : (f ?? string.Empty))));
        }

        public void Dispose()
        {
            if (this._writer != null)
            {
                this._writer.Dispose();
            }
        }
    }
}
