// Stand-in for the platform's own R (Android.Resource) and Android.Manifest of Mono.Android: the constants the app names.
namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int Content = 16908290;
            public const int TabHost = 16908306;
            public const int Text1 = 16908308;
        }

        public static class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerItem = 17367048;

            // Platform layouts (ids 0x01xxxxxx) are a single text view on the stand-in.
            internal static bool IsPlatform(int id) => (id >> 24) == 1;
        }

        public static class Color
        {
            public const int Transparent = 17170445;
        }

        public static class Style
        {
            public const int ThemeTranslucentNoTitleBar = 16973840;
            public const int ThemeHoloLightNoActionBarFullscreen = 16973934;
            public const int ThemeHoloLightDialog = 16973939;
            public const int ThemeHoloLightDialogMinWidth = 16973940;
            public const int ThemeDeviceDefaultLightDialog = 16974130;
            public const int ThemeDeviceDefaultLightDialogNoActionBar = 16974131;
        }
    }

    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string ReadContacts = "android.permission.READ_CONTACTS";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
        }
    }
}
