using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("dataStandard.InvAddIn")]
[assembly: InternalsVisibleTo("dataStandard.ACadAddIn")]
[assembly: InternalsVisibleTo("dataStandard.UI.Tests")]
[assembly: InternalsVisibleTo("dataStandard.InvAddIn.Tests")]
