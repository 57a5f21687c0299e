// Stand-in for the 3D CAD program's API: application-wide events.
namespace Inventor
{
    public class ApplicationEvents
    {
        public event ApplicationEventsSink_OnSaveDocumentEventHandler OnSaveDocument;

        /// <summary>
        /// Asks every handler; one that cancels cancels the save.
        /// </summary>
        internal HandlingCodeEnum FireOnSaveDocument(_Document document, EventTimingEnum timing, NameValueMap context)
        {
            var result = HandlingCodeEnum.kEventNotHandled;
            if (OnSaveDocument == null) return result;
            foreach (ApplicationEventsSink_OnSaveDocumentEventHandler handler in OnSaveDocument.GetInvocationList())
            {
                handler(document, timing, context, out var code);
                if (code == HandlingCodeEnum.kEventCanceled) return code;
                if (code == HandlingCodeEnum.kEventHandled) result = code;
            }
            return result;
        }
    }
}
