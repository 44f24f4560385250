/*
 * Holds the host database library's file name as a compile-time constant.
 */
namespace Autodesk.AutoCAD.Internal
{

    internal static class BuildInfo
    {

        public const string DllName_AcDb = "acdb26.dll";

    }
}
