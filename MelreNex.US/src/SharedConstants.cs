/*
 * String constants: names of HTTP headers and the values that name the Android and iOS platforms
 * in those headers.
 */
namespace MelreNex.US
{
    public static class SharedConstants
    {
        //Http Headers
		public const string PlatformHeaderTag = "platformName";
		public const string VersionNumberHeaderTag = "versionNumber";
		public const string BuildType = "buildType";
        public const string DebugType = "debug";

        //Platforms
		public const string AndroidPlatformTag = "ANDROID";
        public const string IOSPlatformTag = "IOS";
    }
}
