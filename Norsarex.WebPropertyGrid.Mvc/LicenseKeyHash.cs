/*
 * Shape of the LicenseManager hash methods: returns success and writes the result through code.
 */
namespace Norsarex.WebPropertyGrid.Mvc
{
    internal delegate bool LicenseKeyHash(string name, string company, ref uint code);
}
