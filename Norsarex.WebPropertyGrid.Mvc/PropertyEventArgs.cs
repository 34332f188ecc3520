using System;

namespace Norsarex.WebPropertyGrid.Mvc
{
    /// <summary>
    /// Event arguments for derived event arguments passing references of type and property 
    /// </summary>
    public class PropertyEventArgs : EventArgs
    {
        /// <summary>
        /// Type of the object
        /// </summary>
        protected Type type;
        /// <summary>
        /// Name of the property
        /// </summary>
        protected string name;

        /// <summary>
        /// Type of the object that this field corresponds to
        /// </summary>
        public Type ObjectType
        {
            // Returns whatever a derived class stored; this class never sets the field itself, so
            // it is null after the default constructor.
            get
            {
                return type;
            }
        }

        /// <summary>
        /// The name of the specific businessentityobject property presented in this field
        /// </summary>
        public string PropertyName
        {
            // Holds null unless a derived class assigns the protected field, as PropertyEntry
            // does with an already packaged name.
            get
            {
                return name;
            }
        }
        #region constructors
        /// <summary>
        /// Default constructor for PropertyEventArgs
        /// </summary>
        public PropertyEventArgs()
        {
        }
        #endregion constructors
    }
}
