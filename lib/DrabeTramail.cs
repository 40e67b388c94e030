using System.Configuration;
using System.IO;
using System.Net.Configuration;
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
            // Mono's SmtpClient leaves the delivery method of web.config aside, so it is set here.
            SmtpSection settings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            SmtpClient client = new SmtpClient();
            client.DeliveryMethod = settings.DeliveryMethod;
            if (settings.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
            {
                string folder = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
                client.PickupDirectoryLocation = Path.IsPathRooted(folder) ? folder : HttpContext.Current.Server.MapPath("~/" + folder);
                Directory.CreateDirectory(client.PickupDirectoryLocation);
            }
            client.Send(message);
        }
    }
}
