/*
 * ImageType and CompressedType number their members consecutively from zero, ImageType up to 5 and
 * CompressedType up to 4.
 */
namespace Norsarex.WebPropertyGrid.Mvc
{
    internal enum ImageType
    {
        Collapsed = 0x0000,
        Expanded  = 0x0001,
        Picker    = 0x0002,
        Dropdown  = 0x0003,
        Changed   = 0x0004,
        Error     = 0x0005
    }

    internal enum CompressedType
    {
        Hides     = 0x0000,
        Expands   = 0x0001,
        HasErrors = 0x0002,
        Errors    = 0x0003,
        Updates   = 0x0004
    }
}
