/*
 * Holds a file path, checks whether that file exists, and loads it as an XML document that is
 * cached after the first successful load.
 */
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using log4net;

namespace Common.Localization
{
    public class XmlLoader : IXmlLoader
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private string _path;
        private XDocument _xDocument;

        public XmlLoader(string path)
        {
            Path = path;
        }

        #region Implementation of IXmlLoader

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public XDocument GetXDocument()
        {
            if (_xDocument != null)
            {
                return _xDocument;
            }

            // Throws if the file is missing or malformed; once a document is cached, changing Path
            // no longer changes what is returned.
            _xDocument = XDocument.Load(Path);
            return _xDocument;
        }

        public bool Exists()
        {
            return File.Exists(Path);
        }

        #endregion
    }
}
