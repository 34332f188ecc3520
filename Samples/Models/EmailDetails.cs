/*
 * Models a new e-mail message for a property browser, with sender, recipient, copy, subject and
 * body fields under a New Email category. A static array of registered addresses is exposed
 * through a hidden instance property. The three address fields carry a custom picker attribute in
 * exclusive style, and each property carries a help link. Create picks the first two registered
 * addresses as sender and recipient and fills in a sample subject and body, leaving Cc null.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Norsarex.WebPropertyGrid.Core;

namespace Samples.Models
{
    /// <summary>
    /// Email details.
    /// </summary>
    public class EmailDetails
    {
        #region fields

        /// <summary>
        /// Shared by every instance. Create reads indexes 0 and 1, so the array must keep at least
        /// two entries.
        /// </summary>
        public static readonly string[] emailAddresses =
		{
			"anna@mail.example",
			"bruno@mail.example",
			"carla@mail.example",
			"dario@mail.example",
			"elena@mail.example",
			"felix@mail.example"
		};

        /// <summary>
        /// All five fields start null, and the setters store any value without checking it against
        /// the registered list.
        /// </summary>
        private string from;
        private string to;
        private string cc;
        private string subject;
        private string body;

        #endregion


        /// <summary>
        /// List of registered email addresses.
        /// </summary>
        [Browsable(false)]
        public string[] EmailAddresses
        {
            // Browsable(false) keeps this list out of the property browser's rows while code that
            // reads the object can still use it. Each call returns the same static array, not a
            // copy.
            get
            {
                return EmailDetails.emailAddresses;
            }
        }


        /// <summary>
        /// From email address.
        /// </summary>
        [Category("New Email")]
        [CustomPicker(PickerStyle.Exclusive)]
        [Description("Sender address.")]
        [DisplayName("From:")]
        [HelpLink("http://en.wikipedia.org/wiki/Email_address")]
        public string From
        {
            get
            {
                return this.from;
            }
            set
            {
                this.from = value;
            }
        }


        /// <summary>
        /// To email addresses.
        /// </summary>
        [Category("New Email")]
        [CustomPicker(PickerStyle.Exclusive)]
        [Description("Recipient addresses.")]
        [DisplayName("To:")]
        [HelpLink("http://en.wikipedia.org/wiki/Email_address")]
        public string To
        {
            get
            {
                return this.to;
            }
            // To and Cc each hold one string; nothing here splits or parses several addresses.
            set
            {
                this.to = value;
            }
        }


        /// <summary>
        /// Carbon copy email addresses.
        /// </summary>
        [Category("New Email")]
        [CustomPicker(PickerStyle.Exclusive)]
        [Description("Carbon copy addresses.")]
        [DisplayName("Cc:")]
        [HelpLink("http://en.wikipedia.org/wiki/Email_address")]
        public string Cc
        {
            get
            {
                return this.cc;
            }
            set
            {
                this.cc = value;
            }
        }


        /// <summary>
        /// Email subject.
        /// </summary>
        [Category("New Email")]
        [Description("Message subject.")]
        [DisplayName("Subject:")]
        [HelpLink("http://en.wikipedia.org/wiki/Email")]
        public string Subject
        {
            get
            {
                return this.subject;
            }
            set
            {
                this.subject = value;
            }
        }


        /// <summary>
        /// Email body.
        /// </summary>
        [Category("New Email")]
        [Description("Message body.")]
        [DisplayName("Body:")]
        [HelpLink("http://en.wikipedia.org/wiki/Email")]
        public string Body
        {
            get
            {
                return this.body;
            }
            set
            {
                this.body = value;
            }
        }


        /// <summary>
        /// Creates a new instance of the <see cref="EmailDetails"/> class.
        /// </summary>
        /// <returns>Returns a new instance of the <see cref="EmailDetails"/> class.</returns>
        public static EmailDetails Create()
        {
            // The initializer runs the plain setters, so these values go in unchecked.
            EmailDetails emailDetails = new EmailDetails
            {
                From = EmailDetails.emailAddresses[0],
                To = EmailDetails.emailAddresses[1],
                Subject = "Hello",
                Body = "Have a nice day!"
            };

            return emailDetails;
        }
    }
}
