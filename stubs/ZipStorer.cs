// Stand-in for the ZipStorer library (a one-file zip writer), which no package registry serves.
// It holds only the members that MainWindow calls and hands the zip work on to SharpZipLib.
using ICSharpCode.SharpZipLib.Zip;

namespace System.IO.Compression
{
    public class ZipStorer : IDisposable
    {
        public enum Compression : ushort { Store = 0, Deflate = 8 }

        public bool EncodeUTF8 = false;

        private ZipOutputStream _ZipStream;

        public static ZipStorer Create(string filename, string comment)
        {
            ZipStorer zip = new ZipStorer();
            zip._ZipStream = new ZipOutputStream(new FileStream(filename, FileMode.Create, FileAccess.ReadWrite));
            zip._ZipStream.SetComment(comment);
            zip._ZipStream.UseZip64 = UseZip64.Off;
            return zip;
        }

        public void AddStream(Compression method, string filenameInZip, Stream source, DateTime modTime, string comment)
        {
            ZipEntry entry = new ZipEntry(filenameInZip);
            entry.IsUnicodeText = EncodeUTF8;
            entry.DateTime = modTime;
            entry.Comment = comment;
            entry.CompressionMethod = (CompressionMethod)method;

            // The file is seekable, so SharpZipLib writes a stored entry's size and CRC-32 back into its local header.
            _ZipStream.PutNextEntry(entry);
            source.CopyTo(_ZipStream);
            _ZipStream.CloseEntry();
        }

        public void Dispose()
        {
            _ZipStream.Dispose();
        }
    }
}
