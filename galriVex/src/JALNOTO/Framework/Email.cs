/*
 * Wraps an e-mail address as a value for the database layer. The address is trimmed on every
 * assignment, checked against a simple pattern, compared case-insensitively and converted
 * implicitly to and from string. Send mails an HTML message to the address using the SMTP settings
 * from configuration.
 */
using System;
using System.Configuration;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text.RegularExpressions;
using galriVex.Interfaces;

namespace galriVex.JALNOTO.Framework
{
    [Serializable]
    public class Email : IDbLiteralType
    {
        public Email()
        {
            Value = "";
        }

        public Email(string valor)
        {
            SetValue(valor);
        }

        public string Value { get; private set; }

        public void SetValue(string value)
        {
            // Null becomes "", so Value is never null and the members below need no null checks on
            // it.
            Value = (value ?? "").Trim();
        }

        public bool Valid
        {
            get { return Regex.IsMatch(Value, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"); }
        }

        /// <summary>
        /// Envia o e-mail em HTML para este endereço, como dizem as mailSettings do web.config.
        /// Nunca lança exceção nem registra erro: o registro de erros envia por aqui.
        /// </summary>
        public bool Send(string Subject, string HTMLBody)
        {
            try
            {
                // Sender, delivery method and pickup directory all come from the mailSettings/smtp
                // section. A missing section or setting throws inside the try and so returns
                // false.
                SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                using (MailMessage msg = new MailMessage(smtp.From, Value, Subject, HTMLBody))
                using (SmtpClient client = new SmtpClient())
                {
                    msg.IsBodyHtml = true;
                    client.DeliveryMethod = smtp.DeliveryMethod;
                    client.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
                    client.Send(msg);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override string ToString()
        {
            return Value;
        }

        public int CompareTo(object obj)
        {
            // The comparison ignores case. A null argument is compared as a null string, so any
            // address sorts after it.
            return string.Compare(Value, obj == null ? null : obj.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return obj is Email && string.Equals(((Email)obj).Value, Value, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Lower-cases the value so that two addresses Equals treats as equal give the same
            // hash.
            return Value.ToLowerInvariant().GetHashCode();
        }

        public static implicit operator Email(string x)
        {
            return new Email(x);
        }

        public static implicit operator string(Email x)
        {
            return x == null ? null : x.Value;
        }
    }
}
