// Stand-in for the PDM desktop client's change-order services: an e-mail sent with a comment.
namespace Connectivity.Services.ChangeOrder
{
    public class MessageEmail
    {
        public MessageEmail(string[] recipients, string subject, string body)
        {
            Recipients = recipients;
            Subject = subject;
            Body = body;
        }

        public string[] Recipients { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }
    }
}
