/*
 * Sends one HTML email over SMTP, configured from the first active row of SysMailSettings. The
 * caller sets the public message fields and then calls SendInstantMail. SendInstantMail first runs
 * SetMailSettings, which configures the SmtpClient and fills the private FromAddress; the message
 * is built and sent only if that row exists. False means no active row, while database, parsing or
 * SMTP errors are rethrown.
 */
using System;
using System.Net;
using System.Net.Mail;

namespace ralraDex
{
    /// <summary>
    /// Summary description for EmailSender
    /// </summary>
    public class EmailSender : IDisposable
    {
         public EmailSender()
        {
            // Initialized here so the attachment loop in SendInstantMail runs over an empty list
            // when the caller adds none.
            this.AttachmentPaths = new System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// Set only by SetMailSettings, so it has a value only after that call succeeds.
        /// </summary>
        private string FromAddress { get; set; }
        public string ToAddress { get; set; }
        public string BCC { get; set; }
        public string CC { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string DisplayName { get; set; }
        public System.Collections.Generic.List<string> AttachmentPaths { get; set; }

        public bool SendInstantMail()
        {
            
            try
            {
                SmtpClient client = new SmtpClient();
               

                if (SetMailSettings(client))
                {
                    MailMessage message = new MailMessage(new MailAddress(FromAddress, DisplayName), new MailAddress(ToAddress));
                    message.Subject = Subject;
                    message.IsBodyHtml = true;
                    message.Body = Message;
                    // MailAddressCollection.Add accepts a comma-separated list, so CC and BCC can
                    // each hold several addresses in one string.
                    if (!string.IsNullOrEmpty(CC))
                    {
                        message.CC.Add(CC);
                    }
                    if (!string.IsNullOrEmpty(BCC))
                    {
                        message.Bcc.Add(BCC);
                    }
                    foreach (string path in AttachmentPaths)
                    {
                        // Each path is opened as a file attachment; a missing file throws and the
                        // mail is not sent.
                        message.Attachments.Add(new Attachment(path));
                    }

                    client.Send(message);
                    message.Dispose();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        private bool SetMailSettings(SmtpClient client)
        {
            try
            {
                using (DAL.DBConnMgr db = new DAL.DBConnMgr(DAL.ConnectingDBType.Default))
                {
                    db.CreateQuery("SELECT * FROM SysMailSettings WHERE Active=1 LIMIT 1", DAL.CmdType.Text);
                    using (System.Data.DataTable dt = db.ExecuteDataTable())
                    {
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            FromAddress = dt.Rows[0]["UserId"].ToString();
                            // The stored password goes through db.Decryption before being used as
                            // the SMTP credential, with the sender address as user name.
                            client.Credentials = new NetworkCredential(FromAddress, db.Decryption(dt.Rows[0]["Password"].ToString()));
                            client.Host = dt.Rows[0]["SMTPServer"].ToString();
                            client.Port = int.Parse(dt.Rows[0]["SMTPPort"].ToString());
                            client.EnableSsl = Convert.ToBoolean(dt.Rows[0]["IsEnableSSL"]);
                            client.DeliveryMethod = SmtpDeliveryMethod.Network;
                            return true;
                        }
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                
                throw ex; 
            }
        }
        public void Dispose()
        {
        }
    }
}
