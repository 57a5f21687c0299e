// Stand-in for the 3D CAD program's API: handler of a pressed button.
namespace Inventor
{
    public delegate void ButtonDefinitionSink_OnExecuteEventHandler(NameValueMap Context);
}
