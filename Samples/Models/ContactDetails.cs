/*
 * Holds a person's name, address, phone and e-mail details as properties grouped into Name and
 * Address categories for a property browser. Most setters validate before storing: a required
 * check rejects null or empty input, and ZIP, PhoneNumber and Email then also test a regular
 * expression. Each failure surfaces as a FormatException carrying a user-facing message. Because
 * the check precedes the assignment, a rejected value leaves the previous one in place. Only
 * Address2 and PhoneType are stored without checks.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Samples.Converters;

namespace Samples.Models
{
    /// <summary>
    /// Contact details.
    /// </summary>
    public class ContactDetails
    {
        #region fields

        /// <summary>
        /// String fields start null and are validated only when assigned through a setter, so a new
        /// instance reports null for required values until they are set.
        /// </summary>
        private string firstName;
        private string lastName;
        private string address1;
        private string address2;
        private string city;
        private string state;
        private string zip;
        /// <summary>
        /// Defaults to Mobile, so PhoneType has a value even if it is never set.
        /// </summary>
        private PhoneType phoneType = PhoneType.Mobile;
        private string phoneNumber;
        private string email;

        #endregion


        #region instance methods

        /// <summary>
        /// Checks a required value
        /// </summary>
        /// <param name="fieldValue">Field value to be validated.</param>
        /// <param name="errorMessage">The error message if the field isn't valid.</param>
        private void CheckRequiredValue(string fieldValue, string errorMessage)
        {
            // Whitespace-only input such as "  " passes, since IsNullOrEmpty tests only for null
            // or zero length.
            if (String.IsNullOrEmpty(fieldValue))
            {
                throw new FormatException(errorMessage);
            }
        }


        /// <summary>
        /// Checks a regex pattern.
        /// </summary>
        /// <param name="fieldValue">Field value to be validated.</param>
        /// <param name="regexPattern">The regular expression to validate the field value.</param>
        /// <param name="errorMessage">The error message if the regex if not met.</param>
        private void CheckRegexPattern(string fieldValue, string regexPattern, string errorMessage)
        {
            // Each setter calls this after CheckRequiredValue, so fieldValue is never null here;
            // Regex.IsMatch throws ArgumentNullException on null input. IsMatch accepts a match
            // anywhere in the text, so the patterns passed in carry ^ and $ anchors to test the
            // whole value.
            if (!Regex.IsMatch(fieldValue, regexPattern))
            {
                throw new FormatException(errorMessage);
            }
        }


        /// <summary>
        /// Your first name.
        /// </summary>
        [Category("Name")]
        [Description("Your first name.")]
        [DisplayName("First name")]
        public string FirstName
        {
            get
            {
                return this.firstName;
            }
            set
            {
                CheckRequiredValue(value, "Please enter your first name.");
                this.firstName = value;
            }
        }


        /// <summary>
        /// Your last name.
        /// </summary>
        [Category("Name")]
        [Description("Your last name.")]
        [DisplayName("Last name")]
        public string LastName
        {
            get
            {
                return this.lastName;
            }
            set
            {
                CheckRequiredValue(value, "Please enter your last name.");
                this.lastName = value;
            }
        }


        /// <summary>
        /// The first line of your address.
        /// </summary>
        [Category("Address")]
        [Description("The first line of your address.")]
        [DisplayName("Address line 1")]
        public string Address1
        {
            get
            {
                return this.address1;
            }
            set
            {
                CheckRequiredValue(value, "Please enter the first line of your address.");
                this.address1 = value;
            }
        }


        /// <summary>
        /// The second line of your address.
        /// </summary>
        [Category("Address")]
        [Description("The second line of your address (optional).")]
        [DisplayName("Address line 2")]
        public string Address2
        {
            get
            {
                return this.address2;
            }
            set
            {
                // Address2 is optional, so null or empty text is stored without a check.
                this.address2 = value;
            }
        }


        /// <summary>
        /// Your city name.
        /// </summary>
        [Category("Address")]
        [Description("Your city name.")]
        public string City
        {
            get
            {
                return this.city;
            }
            set
            {
                CheckRequiredValue(value, "Please enter your city name.");
                this.city = value;
            }
        }


        /// <summary>
        /// Your state.
        /// </summary>
        [Category("Address")]
        [Description("The abbreviation for your state.")]
        [TypeConverter(typeof(StateConverter))]
        public string State
        {
            get
            {
                return this.state;
            }
            set
            {
                // Only emptiness is checked. Any non-empty text is accepted, and the
                // StateConverter attribute affects how the property is presented and converted,
                // not what this setter accepts.
                CheckRequiredValue(value, "Please enter the abbreviation for your state.");
                this.state = value;
            }
        }


        /// <summary>
        /// Your zip code.
        /// </summary>
        [Category("Address")]
        [Description("Your postal zip code.")]
        [DisplayName("ZIP code")]
        public string ZIP
        {
            get
            {
                return this.zip;
            }
            set
            {
                CheckRequiredValue(value, "Please enter your postal zip code.");
                // Requires five digits with an optional hyphen and four more digits. "12345" and
                // "12345-6789" pass, while "1234" and "123456789" fail.
                CheckRegexPattern(value, @"^(\d{5})(-\d{4})?$", "Please use format \"12345\" or \"12345-1234\".");
                this.zip = value;
            }
        }
        
        /// <summary>
        /// The phone type.
        /// </summary>
        [Category("Address")]
        [Description("The type of phone used.")]
        [DisplayName("Phone type")]
        public PhoneType PhoneType
        {
            get
            {
                return this.phoneType;
            }
            set
            {
                this.phoneType = value;
            }
        }

        /// <summary>
        /// Your phone number.
        /// </summary>
        [Category("Address")]
        [Description("Your phone number (555-555-1234).")]
        [DisplayName("Phone number")]
        public string PhoneNumber
        {
            get
            {
                return this.phoneNumber;
            }
            set
            {
                CheckRequiredValue(value, "Please enter your phone number.");
                // Requires two groups of three digits, each followed by a hyphen, then four
                // digits. "555-555-1234" passes and "5555551234" fails.
                CheckRegexPattern(value, @"^(\d{3}-){2}(\d{4})$", "Please use format \"555-555-1234\".");
                this.phoneNumber = value;
            }
        }


        /// <summary>
        /// Your email address.
        /// </summary>
        [Category("Address")]
        [Description("Your e-mail address.")]
        [DisplayName("E-mail address")]
        public string Email
        {
            get
            {
                return this.email;
            }
            set
            {
                CheckRequiredValue(value, "Please enter your e-mail address.");
                CheckRegexPattern(value, @"^(.+)@(.+)\.(.+)$", "Please enter a valid e-mail address.");
                this.email = value;
            }
        }

        #endregion
    }
}
