// Stand-in for the PDM server's file store service: reads a file version's bytes in parts.
using System;
using System.IO;

namespace Autodesk.Connectivity.WebServices
{
    public class FilestoreService : WebServiceBase
    {
        public long MaximumPartSize { get; set; } = 4 * 1024 * 1024;

        public long GetMaximumPartSize()
        {
            return MaximumPartSize;
        }

        /// <summary>
        /// The part of the ticket's file that starts at offset and is at most length bytes long.
        /// </summary>
        public Stream DownloadFilePart(byte[] downloadTicket, long offset, long length, bool allowSync)
        {
            var bytes = Store.FileContents[BitConverter.ToInt64(downloadTicket, 0)];
            var start = (int)Math.Min(offset, bytes.Length);
            return new MemoryStream(bytes, start, (int)Math.Min(length, bytes.Length - start), false);
        }
    }
}
