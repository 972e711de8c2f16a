/*
 * Four item-kind GUID strings kept in braced, upper-case form, so ordinal string comparisons must
 * use that exact form.
 */
namespace PellaDex.CodeToolKit.VisualStudio.Linq
{
    internal static class ProjectItemTypes
    {
        public const string PhysicalFile = "{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}";
        public const string PhysicalFolder = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";
        public const string VirtualFolder = "{6BB5F8F0-4483-11D3-8BCF-00C04F8EC28C}";
        public const string Subproject = "{EA6618E8-6E24-4528-94BE-6889FE16485C}";
    }
}
