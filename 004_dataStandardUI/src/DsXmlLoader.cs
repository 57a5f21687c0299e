/*
 * Loads an XML document from a fixed path. If the file or its folder is missing, it creates a
 * document holding only an empty root element and writes it to disk. The document is kept so Save
 * can write changes back to the same path.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using log4net;

namespace dataStandard.UI
{
    public class DsXmlLoader
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string _path;
        private XDocument _xmlDoc;

        public DsXmlLoader(string path)
        {
            _path = path;
        }

        public XDocument LoadOrCreateXDocument(string root)
        {
            try
            {
                _xmlDoc = XDocument.Load(_path);

            }
            catch (DirectoryNotFoundException)
            {
                CreateXDocument(root);
            }
            catch (FileNotFoundException)
            {
                CreateXDocument(root);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return _xmlDoc;
        }

        private void CreateXDocument(string root)
        {
            log.Debug(_path + " doesn't exist.");
            _xmlDoc = new XDocument();
            _xmlDoc.Add(new XElement(root));
            // Creates the missing folder first, because XDocument.Save does not create
            // directories.
            var directory = Path.GetDirectoryName(_path);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            _xmlDoc.Save(_path);
            log.Debug(_path + " now created succesfully.");
        }

        /// <summary>
        /// Requires an earlier LoadOrCreateXDocument that produced a document, since _xmlDoc is
        /// null until then.
        /// </summary>
        public void Save()
        {
            _xmlDoc.Save(_path);
        }
    }
}
