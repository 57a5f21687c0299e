using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("dataStandard.InvAddIn.Tests")]
