/*
 * Describes named templates held as raw bytes, and a reader exposing a template folder name and
 * its templates.
 */
using System.Collections.Generic;

namespace CreateObject
{
    public interface IFileTemplate
    {
        string Name { get; }
        byte[] Bytes { get; }
    }

    public interface IFileTemplateReader
    {
        string TemplateFolderName { get; set; }
        IEnumerable<IFileTemplate> FileTemplates { get; set; }
    }
}
