using System;
using System.IO;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files.Writers
{
    /// <summary>
    /// Writes a text file.
    /// </summary>
    public class TxtFileWriter : IDisposable
    {
        private readonly StreamWriter _writer;

        /// <summary>
        /// Opens a text file.
        /// </summary>
        /// <param name="path">The path of the file.</param>
        /// <param name="encoding">The encoding of the text.</param>
        /// <param name="overwrite">True to replace the file's content, false to add to it.</param>
        public TxtFileWriter(string path, Encoding encoding, bool overwrite)
        {
            this._writer = new StreamWriter(path, !overwrite, encoding);
        }

        public void Write(string text)
        {
            this._writer.Write(text);
        }

        public void WriteLine(string text)
        {
            this._writer.WriteLine(text);
        }

        public void WriteLine()
        {
            this._writer.WriteLine();
        }

        public void Dispose()
        {
            this._writer.Dispose();
        }
    }
}
