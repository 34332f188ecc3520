/*
 * Presents sample values under a single Data types category. Every value is held as a string
 * despite the property names, plus a nested object shown through a converter. Create fills the
 * four string properties with fixed sample text and sets three colors on the nested object.
 */
using System;
using Samples.Converters;
using System.ComponentModel;

namespace Samples.Models
{
    /// <summary>
    /// Some data types.
    /// </summary>
    public class DataTypes
    {
        #region fields

        /// <summary>
        /// All four fields hold text. Create stores "false" and "123.45" as strings, not as bool or
        /// numeric values.
        /// </summary>
        private string boolean;
        private string date;
        private string number;
        private string text;
        /// <summary>
        /// Created once per instance by the field initializer. Object returns this same instance
        /// and has no setter, so it is never null and callers change it in place.
        /// </summary>
        private SomeObject colors = new SomeObject();

        #endregion


        #region instance methods

        /// <summary>
        /// Any boolean.
        /// </summary>
        [Category("Data types")]
        [Description("Any boolean.")]
        public string Boolean
        {
            get
            {
                return this.boolean;
            }
            set
            {
                this.boolean = value;
            }
        }


        /// <summary>
        /// Any date.
        /// </summary>
        [Category("Data types")]
        [Description("Any date.")]
        public string Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
            }
        }


        /// <summary>
        /// Any number.
        /// </summary>
        [Category("Data types")]
        [Description("Any number.")]
        public string Number
        {
            get
            {
                return this.number;
            }
            set
            {
                this.number = value;
            }
        }


        /// <summary>
        /// Any string.
        /// </summary>
        [Category("Data types")]
        [Description("Any string.")]
        public string String
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }


        /// <summary>
        /// Any object.
        /// </summary>
        [Category("Data types")]
        [Description("Some object.")]
        [TypeConverter(typeof(SomeConverter))]
        public SomeObject Object
        {
            get
            {
                return this.colors;
            }
        }


        #endregion


        /// <summary>
        /// Creates a new instance of the <see cref="DataTypes"/> class.
        /// </summary>
        /// <returns>Returns a new instance of the <see cref="DataTypes"/> class.</returns>
        public static DataTypes Create()
        {
            // The String value keeps its escaped quotes, so the property holds the text with
            // literal quotation marks around it.
            DataTypes dataTypes = new DataTypes
            {
                Boolean = "false",
                Date = "June 14, 2013",
                Number = "123.45",
                String = "\"hello, world\"",
            };

            // Object cannot be assigned in the initializer above because it has no setter, so the
            // colors are set on the instance that field initialization already created.
            dataTypes.Object.ColorA = "red";
            dataTypes.Object.ColorB = "green";
            dataTypes.Object.ColorC = "blue";

            return dataTypes;
        }
    }
}
