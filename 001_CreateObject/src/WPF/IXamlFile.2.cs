namespace CreateObject.WPF
{
	public interface IXamlFile
	{
		string Name { get; set; }
		/// <summary>
		/// Read-only, unlike Name.
		/// </summary>
		string FileName { get; }
		string Xaml { get; }
	}
}
