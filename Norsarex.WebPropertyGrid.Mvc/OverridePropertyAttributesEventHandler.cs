using System;

namespace Norsarex.WebPropertyGrid.Mvc
{
    /// <summary>
    /// Represents a function to be called when an OverridePropertyAttributes event occurs.
    /// </summary>
    /// <param name="sender">Parameter of the handler. </param>
    /// <param name="e">Arguments of the handler. </param>
    public delegate void OverridePropertyAttributesEventHandler(Object sender, PropertyAttributesEventArgs e);
}
