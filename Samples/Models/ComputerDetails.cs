/*
 * Describes a computer configuration as eight string properties, five tagged Hardware and three
 * tagged Software, for display in a property browser through System.ComponentModel attributes.
 * Each property's TypeConverter attribute ties it to a converter type in Samples.Converters.
 * Create seeds every property from index 0 of a static list on that same converter, so this model
 * and its converters must agree on those lists. The setters store values as given and perform no
 * checks.
 */
using System;
using Samples.Converters;
using System.ComponentModel;

namespace Samples.Models
{
    /// <summary>
    /// Computer details.
    /// </summary>
    public class ComputerDetails
    {
        #region fields

        /// <summary>
        /// Each field backs one property below and starts null, so a plain new instance reports
        /// null everywhere until set, whereas Create fills all eight from the first entry of the
        /// matching converter's list.
        /// </summary>
        private string hardDrive;
        private string memory;
        private string opticalDrive;
        private string processor;
        private string videoCard;
        private string operatingSystem;
        private string productivityApplication;
        private string securityProtection;

        #endregion


        #region instance methods

        /// <summary>
        /// The hard drive.
        /// </summary>
        [Category("Hardware")]
        [DisplayName("Hard Drive")]
        [Description("The hard drive.")]
        [TypeConverter(typeof(HardDriveConverter))]
        public string HardDrive
        {
            get
            {
                return this.hardDrive;
            }
            // No check runs here, so any string, including null or one that does not come from
            // HardDriveConverter, is stored as given.
            set
            {
                this.hardDrive = value;
            }
        }


        /// <summary>
        /// The memory size.
        /// </summary>
        [Category("Hardware")]
        [Description("The memory size.")]
        [TypeConverter(typeof(MemoryConverter))]
        public string Memory
        {
            // Memory has no DisplayName attribute, so a property browser labels it with the
            // property name itself, and the same holds for Processor.
            get
            {
                return this.memory;
            }
            set
            {
                this.memory = value;
            }
        }


        /// <summary>
        /// The optical drive.
        /// </summary>
        [Category("Hardware")]
        [DisplayName("Optical Drive")]
        [Description("The optical drive.")]
        [TypeConverter(typeof(OpticalDriveConverter))]
        public string OpticalDrive
        {
            get
            {
                return this.opticalDrive;
            }
            set
            {
                this.opticalDrive = value;
            }
        }


        /// <summary>
        /// The main processor.
        /// </summary>
        [Category("Hardware")]
        [Description("The main processor.")]
        [TypeConverter(typeof(ProcessorConverter))]
        public string Processor
        {
            get
            {
                return this.processor;
            }
            set
            {
                this.processor = value;
            }
        }


        /// <summary>
        /// The video card.
        /// </summary>
        [Category("Hardware")]
        [DisplayName("Video Card")]
        [Description("The video card.")]
        [TypeConverter(typeof(VideoCardConverter))]
        public string VideoCard
        {
            get
            {
                return this.videoCard;
            }
            set
            {
                this.videoCard = value;
            }
        }


        /// <summary>
        /// The operating system.
        /// </summary>
        [Category("Software")]
        [DisplayName("Operating System")]
        [Description("The operating system.")]
        [TypeConverter(typeof(OperatingSystemConverter))]
        public string OperatingSystem
        {
            // This and the next two properties fall under the Software category, apart from the
            // five Hardware ones above.
            get
            {
                return this.operatingSystem;
            }
            set
            {
                this.operatingSystem = value;
            }
        }


        /// <summary>
        /// The productivity application.
        /// </summary>
        [Category("Software")]
        [DisplayName("Productivity Application")]
        [Description("The productivity application.")]
        [TypeConverter(typeof(ProductivityApplicationConverter))]
        public string ProductivityApplication
        {
            get
            {
                return this.productivityApplication;
            }
            set
            {
                this.productivityApplication = value;
            }
        }


        /// <summary>
        /// The security protection.
        /// </summary>
        [Category("Software")]
        [DisplayName("Security Protection")]
        [Description("The security protection.")]
        [TypeConverter(typeof(SecurityProtectionConverter))]
        public string SecurityProtection
        {
            get
            {
                return this.securityProtection;
            }
            set
            {
                this.securityProtection = value;
            }
        }

        #endregion


        /// <summary>
        /// Creates a new instance of the <see cref="ComputerDetails"/> class.
        /// </summary>
        /// <returns>Returns a new instance of the <see cref="ComputerDetails"/> class.</returns>
        public static ComputerDetails Create()
        {
            // Reads index 0 of each converter's static list, so every one of those lists must hold
            // at least one entry for Create to succeed. The object initializer runs the plain
            // setters, so the result starts at the first choice of every list.
            ComputerDetails computerDetails = new ComputerDetails
            {
                HardDrive = HardDriveConverter.HardDrives[0],
                Memory = MemoryConverter.Memories[0],
                OpticalDrive = OpticalDriveConverter.OpticalDrives[0],
                Processor = ProcessorConverter.Processors[0],
                VideoCard = VideoCardConverter.VideoCards[0],
                OperatingSystem = OperatingSystemConverter.OperatingSystems[0],
                ProductivityApplication = ProductivityApplicationConverter.ProductivityApplications[0],
                SecurityProtection = SecurityProtectionConverter.SecurityProtections[0]
            };
            // Each call builds and returns a separate instance.
            return computerDetails;
        }
    }
}
