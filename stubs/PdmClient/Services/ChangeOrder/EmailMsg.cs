// Stand-in for the PDM desktop client's change-order services: the default subject and body of an e-mail.
namespace Connectivity.Services.ChangeOrder
{
    public class EmailMsg
    {
        public string Subject { get; set; }

        public string Body { get; set; }
    }
}
