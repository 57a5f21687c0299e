// Stand-in for the COM object of a 2D CAD document: calls through any of its COM interfaces are bound by name, as late-bound COM does.
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Autodesk.AutoCAD.ApplicationServices
{
    internal class ComObjectProxy : RealProxy, IRemotingTypeInfo
    {
        private readonly Document _document;

        internal ComObjectProxy(Document document) : base(typeof(MarshalByRefObject))
        {
            _document = document;
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsInterface;
        }

        /// <summary>
        /// Only SaveAs and SendCommand are handled; any other COM member fails with
        /// NotImplementedException, unlike the real document object.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            switch (call.MethodName)
            {
                case "SaveAs":
                    _document.SaveAs((string)call.Args[0]);
                    break;
                case "SendCommand":
                    _document.SendStringToExecute((string)call.Args[0], true, false, true);
                    break;
                default:
                    return new ReturnMessage(new NotImplementedException(call.MethodName), call);
            }
            return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
        }
    }
}
