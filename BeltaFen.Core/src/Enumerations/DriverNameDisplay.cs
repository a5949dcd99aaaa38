namespace BeltaFen.Core.Enumerations
{
    /// <summary>
    /// None is 0, so an unset value displays no name. Numbers are implicit, so inserting a member
    /// shifts every later value.
    /// </summary>
    public enum DriverNameDisplay
    {
        /// <summary>
        /// Display nothing
        /// </summary>
        None,
        /// <summary>
        /// Display first name only.
        /// </summary>
        FirstNameOnly,
        /// <summary>
        /// Display last name only.
        /// </summary>
        LastNameOnly,
        /// <summary>
        /// Display full name.
        /// </summary>
        FullName,
        /// <summary>
        /// Display full name with last name first.
        /// </summary>
        FullNameLastNameFirst,
        /// <summary>
        /// Display full name with first element is a combination of name and last name.
        /// </summary>
        NamesCombinedFirstElement,
        /// <summary>
        /// Display full name with last element is a combination of name and last name.
        /// </summary>
        NamesCombinedLastElement
    } ;
}
