/*
 * Gives the device list's texts by key through one ResourceManager over the
 * LordeTro.Control.Resources table embedded in this assembly. Each property does a fresh lookup
 * with the current UI culture, so a culture change shows on the next read.
 */
namespace LordeTro.Control
{
    /// <summary>
    /// Texts of the device list, from Resources.resx.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Created on first use and then reused by every property.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the embedded resource's full name,
                // LordeTro.Control.Resources; otherwise every lookup throws
                // MissingManifestResourceException.
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("LordeTro.Control.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Each property returns the string stored under its own name as the key, or null when the
        /// table has no such key.
        /// </summary>
        internal static string AllIPConfigFinish { get { return ResourceManager.GetString("AllIPConfigFinish"); } }
        internal static string AllRestart { get { return ResourceManager.GetString("AllRestart"); } }
        internal static string AllRestartFinish { get { return ResourceManager.GetString("AllRestartFinish"); } }
        internal static string AllTimingFinish { get { return ResourceManager.GetString("AllTimingFinish"); } }
        /// <summary>
        /// Keys are case-sensitive as written, so DEVID and DevName are separate entries.
        /// </summary>
        internal static string DEVID { get { return ResourceManager.GetString("DEVID"); } }
        internal static string DevName { get { return ResourceManager.GetString("DevName"); } }
        internal static string Gateway { get { return ResourceManager.GetString("Gateway"); } }
        internal static string GetInfo { get { return ResourceManager.GetString("GetInfo"); } }
        internal static string HardVersion { get { return ResourceManager.GetString("HardVersion"); } }
        internal static string IP { get { return ResourceManager.GetString("IP"); } }
        internal static string MAC { get { return ResourceManager.GetString("MAC"); } }
        internal static string MASK { get { return ResourceManager.GetString("MASK"); } }
        internal static string Model { get { return ResourceManager.GetString("Model"); } }
        internal static string NetworkEnvironment { get { return ResourceManager.GetString("NetworkEnvironment"); } }
        internal static string OpenIE { get { return ResourceManager.GetString("OpenIE"); } }
        internal static string ReStart { get { return ResourceManager.GetString("ReStart"); } }
        internal static string Restore { get { return ResourceManager.GetString("Restore"); } }
        internal static string SN { get { return ResourceManager.GetString("SN"); } }
        internal static string SelectAll { get { return ResourceManager.GetString("SelectAll"); } }
        internal static string SoftVersion { get { return ResourceManager.GetString("SoftVersion"); } }
        internal static string StartTime { get { return ResourceManager.GetString("StartTime"); } }
        internal static string Status { get { return ResourceManager.GetString("Status"); } }
        internal static string Timing { get { return ResourceManager.GetString("Timing"); } }
        internal static string TotalHours { get { return ResourceManager.GetString("TotalHours"); } }
        internal static string UnifiedIP { get { return ResourceManager.GetString("UnifiedIP"); } }
    }
}
