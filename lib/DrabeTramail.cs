using System.IO;
using System.Net.Mail;
using System.Text;
using System.Web;

namespace DrabeTraEmail
{
    /// <summary>
    /// Sends the shop's mails through System.Net.Mail with the SMTP settings of web.config
    /// (system.net/mailSettings). A pickup folder given there as a relative path lies under the site.
    /// </summary>
    public class DrabeTramail
    {
        /// <summary>
        /// Sends an HTML mail from name &lt;from&gt; to one address: the body, then content.
        /// </summary>
        public void sendmail(string name, string subject, string body, string to, string from, string content)
        {
            MailMessage message = new MailMessage(new MailAddress(from, name, Encoding.UTF8), new MailAddress(to));
            message.Subject = subject;
            message.SubjectEncoding = Encoding.UTF8;
            message.Body = body + "<br>" + content;
            message.BodyEncoding = Encoding.UTF8;
            message.IsBodyHtml = true;
            SmtpClient client = new SmtpClient();
            if (client.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory && !Path.IsPathRooted(client.PickupDirectoryLocation))
            {
                client.PickupDirectoryLocation = HttpContext.Current.Server.MapPath("~/" + client.PickupDirectoryLocation);
                Directory.CreateDirectory(client.PickupDirectoryLocation);
            }
            client.Send(message);
        }
    }
}
