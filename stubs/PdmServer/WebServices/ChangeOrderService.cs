// Stand-in for the PDM server's change-order service: the e-mail template kept among the server options.
namespace Autodesk.Connectivity.WebServices
{
    public class ChangeOrderService : WebServiceBase
    {
        private const string EmailTemplateOption = "ChangeOrder.EmailTemplate";

        /// <summary>The saved template, or null when none was saved.</summary>
        public EmailTemplate GetEmailTemplate()
        {
            object template;
            return Store.Options.TryGetValue(EmailTemplateOption, out template) ? (EmailTemplate)template : null;
        }

        public EmailTemplate GetDefaultEmailTemplate()
        {
            return new EmailTemplate
            {
                Subject = "Change Order {Number}: {Title}",
                Body = "Change order {Number} ({Title}) is now in state {State}.",
                COPropDefIdArray = new long[0],
                ItemPropDefIdArray = new long[0],
                FilePropDefIdArray = new long[0]
            };
        }

        public void SaveEmailTemplate(string subject, string body, long[] coPropDefIds, long[] itemPropDefIds, long[] filePropDefIds)
        {
            Store.Options[EmailTemplateOption] = new EmailTemplate
            {
                Subject = subject,
                Body = body,
                COPropDefIdArray = coPropDefIds,
                ItemPropDefIdArray = itemPropDefIds,
                FilePropDefIdArray = filePropDefIds
            };
        }
    }
}
