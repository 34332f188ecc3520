namespace Norsarex.WebPropertyGrid.Mvc
{
    /// <summary>
    /// Represents the sorting mode for the properties according to the options specified by the user.
    /// </summary>
    public enum PropertySort
    {
        /// <summary>
        /// Objects properties are not sorted by any criteria.
        /// </summary>
        NoSort, 
        /// <summary>
        /// Objects properties are sorted in alphabetical order.
        /// </summary>
        Alphabetical, 
        /// <summary>
        /// Objects properties are grouped by category and alphabetically sorted
        /// within each category. Categories can be collapsed and expanded.
        /// </summary>
        Categorized,
        /// <summary>
        /// Has no doc comment. It follows Categorized and takes the implicit value 3, so inserting
        /// a member before it would shift that value.
        /// </summary>
        CategorizedAlphabetical
    }
}
