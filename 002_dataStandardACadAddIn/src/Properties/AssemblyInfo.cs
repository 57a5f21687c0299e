using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("dataStandard.ACadAddIn.Tests")]
