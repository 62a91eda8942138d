// Stand-in for the ZipStorer library (a one-file zip writer), which no package registry serves.
// It holds only the members that MainWindow calls and hands the zip work on to SharpZipLib.
using ICSharpCode.SharpZipLib.Checksum;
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
            MemoryStream data = new MemoryStream();
            source.CopyTo(data);

            ZipEntry entry = new ZipEntry(filenameInZip);
            entry.IsUnicodeText = EncodeUTF8;
            entry.DateTime = modTime;
            entry.Comment = comment;
            entry.CompressionMethod = (CompressionMethod)method;
            if (method == Compression.Store)
            {
                Crc32 crc = new Crc32();
                crc.Update(new ArraySegment<byte>(data.GetBuffer(), 0, (int)data.Length));
                entry.Crc = crc.Value;
                entry.Size = data.Length;
                entry.CompressedSize = data.Length;
            }

            _ZipStream.PutNextEntry(entry);
            data.WriteTo(_ZipStream);
            _ZipStream.CloseEntry();
        }

        public void Dispose()
        {
            _ZipStream.Dispose();
        }
    }
}
