/*
 * Models a product order as five string properties, all in one category and each tied to its own
 * converter type through a TypeConverter attribute. Values are stored without checks, and there is
 * no factory, so a new instance starts with every property empty.
 */
using Samples.Converters;
using System.ComponentModel;

namespace Samples.Models
{
    /// <summary>
    /// Dropdown details.
    /// </summary>
    public class DropdownDetails
    {
        #region fields

        /// <summary>
        /// Dropdown group name.
        /// </summary>
        private const string Group = "Order details";

        /// <summary>
        /// Fields start as empty strings rather than null, so a fresh instance returns "" from
        /// every getter.
        /// </summary>
        private string product = "";
        private string color = "";
        private string paymentMethod = "";
        private string packageType = "";
        private string deliveryMethod = "";

        #endregion


        /// <summary>
        /// The product.
        /// </summary>
        [Category(Group)]
        [Description("The name of the product.")]
        [DisplayName("Product")]
        [TypeConverter(typeof(ProductConverter))]
        public string Product
        {
            // Category(Group) works because attribute arguments must be compile-time constants.
            // Changing the const moves all five properties to the new group together.
            get
            {
                return this.product;
            }
            // Any string, including null, is stored as given, with no check against the converter.
            set
            {
                this.product = value;
            }
        }


        /// <summary>
        /// The color.
        /// </summary>
        [Category(Group)]
        [Description("The color of the product.")]
        [DisplayName("Color")]
        [TypeConverter(typeof(ColorConverter))]
        public string Color
        {
            get
            {
                return this.color;
            }
            // ColorConverter here resolves through the Samples.Converters import, since no
            // System.Drawing namespace is imported.
            set
            {
                this.color = value;
            }
        }


        /// <summary>
        /// The payment method.
        /// </summary>
        [Category(Group)]
        [Description("How you will be paying for the product.")]
        [DisplayName("Payment method")]
        [TypeConverter(typeof(PaymentMethodConverter))]
        public string PaymentMethod
        {
            get
            {
                return this.paymentMethod;
            }
            set
            {
                this.paymentMethod = value;
            }
        }


        /// <summary>
        /// The package type.
        /// </summary>
        [Category(Group)]
        [Description("How the product should be packaged.")]
        [DisplayName("Package type")]
        [TypeConverter(typeof(PackageTypeConverter))]
        public string PackageType
        {
            get
            {
                return this.packageType;
            }
            set
            {
                this.packageType = value;
            }
        }


        /// <summary>
        /// The delivery method.
        /// </summary>
        [Category(Group)]
        [Description("How the product should be delivered.")]
        [DisplayName("Delivery method")]
        [TypeConverter(typeof(DeliveryMethodConverter))]
        public string DeliveryMethod
        {
            get
            {
                return this.deliveryMethod;
            }
            // Setting DeliveryMethod leaves the other four properties untouched; the properties
            // are independent.
            set
            {
                this.deliveryMethod = value;
            }
        }


    }
}
