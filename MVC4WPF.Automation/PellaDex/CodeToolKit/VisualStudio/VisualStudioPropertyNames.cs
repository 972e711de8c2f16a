namespace PellaDex.CodeToolKit.VisualStudio
{
    /// <summary>
    /// Define property names for Visual Studio objects.
    /// </summary>
    internal static class VisualStudioPropertyNames
    {
        #region Fields (2)

        /// <summary>
        /// Property key for an item's or project's location on disk.
        /// </summary>
        public const string FullPath = "FullPath";
        /// <summary>
        /// Property key for a project's default namespace.
        /// </summary>
        public const string RootNamespace = "RootNamespace";

        #endregion Fields
    }
}
