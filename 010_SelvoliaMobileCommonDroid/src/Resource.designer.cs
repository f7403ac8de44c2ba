// The library designer Xamarin generates for 010: the resources 010 and 001's common Android
// layer name. The values are the app's (002's designer); at start-up the app's values are copied
// in by name (Android.Runtime.ResourceIdManager / AndroidHost.UseResources), so they follow it.
namespace Selvolia.Mobile.Common.Droid
{
    public partial class Resource
    {
        public partial class Attribute
        {
            public static int actionBarSize = 2130771998;
            public static int mask = 2130772472;
            public static int mode = 2130772473;
        }

        public partial class Id
        {
            public static int btAction = 2131689974;
            public static int clCoordinator = 2131689689;
            public static int common_datetime_container = 2131689920;
            public static int common_datetime_iv = 2131689921;
            public static int common_selection_delete = 2131689930;
            public static int common_selection_et = 2131689929;
            public static int common_selection_select = 2131689931;
            public static int common_selection_spinner = 2131689933;
            public static int common_selection_til = 2131689928;
            public static int fast_scroller = 2131689649;
            public static int ivPhoto = 2131689970;
            public static int snackbar_action = 2131689474;
            public static int snackbar_text = 2131689475;
            public static int sticky_index_container = 2131689647;
            public static int tvDetail = 2131689973;
            public static int tvSection = 2131689971;
            public static int tvTitle = 2131689972;
        }

        public partial class Layout
        {
            public static int common_datetimerow_edittext = 2130968661;
            public static int common_selection_edittext = 2130968664;
            public static int common_selection_spinner = 2130968665;
            public static int i_report = 2130968698;
        }

        public partial class Styleable
        {
            public static int[] DateOrTimeRowEditText = new int[] { 16843088, 2130772473 };
            public const int DateOrTimeRowEditText_android_hint = 0;
            public const int DateOrTimeRowEditText_mode = 1;
            public static int[] SelectionEditText = new int[] { 16843088 };
            public const int SelectionEditText_android_hint = 0;
            public static int[] SpacedEditText = new int[] { 2130772472 };
            public const int SpacedEditText_mask = 0;
        }
    }
}
