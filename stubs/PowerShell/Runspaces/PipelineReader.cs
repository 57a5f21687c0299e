// Stand-in for the PowerShell 5.1 pipeline output reader, which PowerShellStandard.Library lacks: reads a stream of the PowerShell class.
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Management.Automation.Runspaces
{
    public class PipelineReader<T>
    {
        private readonly IList _stream;

        public PipelineReader(IList stream)
        {
            _stream = stream;
        }

        public int Count => _stream.Count;

        public Collection<T> ReadToEnd()
        {
            var items = new Collection<T>(_stream.Cast<T>().ToList());
            _stream.Clear();
            return items;
        }
    }
}
