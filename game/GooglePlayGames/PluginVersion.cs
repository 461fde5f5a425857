namespace GooglePlayGames
{
    public class PluginVersion
    {
        /// <summary>
        /// The version constant.
        /// </summary>
        // IMPORTANT: Keep this updated with each release.
        public const int VersionInt = 2321;
        /// <summary>
        /// Human-readable release string, kept in step with VersionInt.
        /// </summary>
        public const string VersionString = "0.9.11";

        /// <summary>
        /// The min version of google play services required.
        /// </summary>
        public const long MinGmsCoreVersionCode = 6111000;
    }
}
