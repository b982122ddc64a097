#pragma warning disable 1591

namespace MelreNex.Android.US
{
    /// <summary>
    ///  The resource ids that the code uses and the other generated pieces lack.
    /// </summary>
    public partial class Resource
    {
        public partial class Animation
        {
            /// <summary>
            /// Lookups use the number alone. A value that is not the id the build gives the
            /// resource finds some other resource or none, and the error only appears at run time.
            /// </summary>
            public const int loading_spinner = 2130968616;
            public const int popup_show_half_seconds = 2130968617;
            public const int pulse = 2130968618;
        }

        public partial class Boolean
        {
            /// <summary>
            /// This is the id of a bool resource, not the bool itself. The true or false value has
            /// to be read from the resources, for example with Resources.GetBoolean.
            /// </summary>
            public const int isTablet = 2131492864;
        }

        public partial class Drawable
        {
            /// <summary>
            /// The drawable values rise by one in the same order as the names, from
            /// List_ConnectedPower to unfit_button. A new drawable still takes the value the build
            /// assigns, not the next number after the last line.
            /// </summary>
            public const int List_ConnectedPower = 2130837504;
            public const int List_DisconnectedPower = 2130837505;
            public const int List_DrivingPreviousLogout = 2130837506;
            public const int List_Icon_Driving = 2130837507;
            public const int List_Icon_Off = 2130837508;
            public const int List_Icon_OffNew = 2130837509;
            public const int List_Icon_On = 2130837510;
            public const int List_Icon_Sleeper = 2130837511;
            public const int List_Icon_Violation = 2130837512;
            public const int List_IgnitionOff = 2130837513;
            public const int List_IgnitionOn = 2130837514;
            public const int List_OnDutyPreviousLogout = 2130837515;
            public const int List_PersonalConveyance = 2130837516;
            public const int List_YardMove = 2130837517;
            public const int fitness_button = 2130837518;
            public const int loadingMessageThreadAnimation = 2130837519;
            public const int mode_demo = 2130837520;
            public const int mode_offline = 2130837521;
            public const int mode_online = 2130837522;
            public const int row_cell_automatic_background = 2130837523;
            public const int row_cell_disconnected_background = 2130837524;
            public const int row_cell_driving_automatic_background = 2130837525;
            public const int row_cell_driving_manual_background = 2130837526;
            public const int row_cell_loginout_background = 2130837527;
            public const int row_cell_manual_background = 2130837528;
            public const int row_cell_on_automatic_background = 2130837529;
            public const int row_cell_on_manual_background = 2130837530;
            public const int row_cell_orange_background = 2130837531;
            public const int row_cell_power_background = 2130837532;
            public const int row_cell_previouslogout_background = 2130837533;
            public const int row_cell_system_background = 2130837534;
            public const int unfit_button = 2130837535;
        }

        public partial class Id
        {
            /// <summary>
            /// View ids for FindViewById. These are listed by name, and their values do not follow
            /// that order: LogbookSnapshotSummaryList is 2131428211, yet it sits between Hours at
            /// 2131428152 and Mins at 2131428153. The highest value in use can't be read off the
            /// last line.
            /// </summary>
            public const int ActionClearText = 2131428142;
            public const int ActionSendMessage = 2131428143;
            public const int AddHoursLayout = 2131428144;
            public const int AddMinutesLayout = 2131428145;
            public const int AddThirtyMinutes = 2131428146;
            public const int AddTwentyFour = 2131428147;
            public const int ConnectionStatusImageView = 2131428148;
            public const int ConnectionStatusTextView = 2131428149;
            public const int DeviceNameTextView = 2131428150;
            public const int Done = 2131428151;
            public const int Hours = 2131428152;
            public const int LogbookSnapshotSummaryList = 2131428211;
            public const int Mins = 2131428153;
            public const int NewMessageNoQuickMessagesText = 2131428154;
            public const int NewMessageQuickMessagesListView = 2131428155;
            public const int PopUpTextEditMessageText = 2131428156;
            public const int Reset = 2131428157;
            public const int TermsAndConditionsWebView = 2131428158;
            public const int TextViewDeviceInformationAppVersion = 2131428159;
            public const int TextViewDeviceInformationDeviceId = 2131428160;
            public const int TextViewDeviceInformationDeviceRego = 2131428161;
            public const int TextViewDeviceInformationFriendlyName = 2131428162;
            public const int TextViewDeviceInformationPassphrase = 2131428163;
            public const int VehicleRegistrationTextView = 2131428164;
            public const int addNoteCancelButton = 2131428165;
            public const int addNoteSubmitButton = 2131428166;
            public const int addNoteText = 2131428167;
            public const int addNoteTitle = 2131428168;
            public const int addNoteWordCount = 2131428169;
            public const int app_subtitle = 2131428170;
            public const int btnNewMessage = 2131428171;
            public const int btnTermsAndConditionsUsAgree = 2131428172;
            public const int btn_landing_logbook = 2131428173;
            public const int btn_landing_vehicleinspection = 2131428174;
            public const int category_text = 2131428175;
            public const int date = 2131428176;
            public const int datePickerWidget = 2131428177;
            public const int driver_text = 2131428178;
            public const int failed_text = 2131428179;
            public const int forgotpin_key = 2131428180;
            public const int headerProgressBarMessage = 2131428181;
            public const int infographicDutyRemainingValue = 2131428208;
            public const int infographicSuggestedEndTimeDateValue = 2131428209;
            public const int infographicSuggestedEndTimeTimeValue = 2131428210;
            public const int inspection_content = 2131428182;
            public const int inspection_trailer_text = 2131428183;
            public const int inspection_vehicle_odo_autopopulate_image = 2131428184;
            public const int inspection_vehicle_odo_text = 2131428185;
            public const int inspection_vehicle_rego_autocomplete = 2131428186;
            public const int location_fragment = 2131428187;
            public const int login_fragment_container = 2131428188;
            public const int logoutCancelButton = 2131428189;
            public const int logoutOfflineText = 2131428190;
            public const int logoutText = 2131428191;
            public const int logoutYesButton = 2131428192;
            public const int message_list = 2131428193;
            public const int na_text = 2131428194;
            public const int nav_device_information = 2131428206;
            public const int nav_messaging = 2131428207;
            public const int new_inspection = 2131428195;
            public const int no_messages = 2131428196;
            public const int overall_status = 2131428197;
            public const int passed_text = 2131428198;
            public const int progressBar1 = 2131428199;
            public const int swiperefresh = 2131428200;
            public const int terms_and_conditions_button_hider = 2131428201;
            public const int timePickerWidget = 2131428202;
            public const int txtOfflineMessage = 2131428203;
            public const int vehicle_text = 2131428204;
            public const int view_details = 2131428205;
        }

        public partial class Layout
        {
            /// <summary>
            /// Layout ids take the same int type as every other constant here.
            /// LayoutInflater.Inflate, as used by HelpOverlayLayout.ToggleOverlay with its
            /// overlayLayoutImage argument, accepts any of them, so passing a drawable or string id
            /// compiles and only fails when inflated.
            /// </summary>
            public const int DeviceInfomationScreenActivity = 2130903218;
            public const int HelpOverlayDayView = 2130903219;
            public const int HelpOverlayEightDayRolling = 2130903220;
            public const int HelpOverlayLogBook = 2130903221;
            public const int LandingPageView = 2130903222;
            public const int MessagingMainView = 2130903223;
            public const int NewMessageScreenActivity = 2130903224;
            public const int NumericPad_Layout = 2130903225;
            public const int TardisView = 2130903226;
            public const int TermsAndConditionsView = 2130903227;
            public const int autocomplete_list_item = 2130903228;
            public const int fragment_device_information = 2130903229;
            public const int inspection_screen_fragment = 2130903230;
            public const int logbook_day_view_screen_fragment = 2130903231;
        }

        public partial class Menu
        {
            /// <summary>
            /// Menu ids, to be inflated into an options menu at run time, so a mismatch is found no
            /// earlier than that.
            /// </summary>
            public const int MessagingMainMenu = 2131689482;
            public const int inspection = 2131689483;
            public const int new_message_options_menu = 2131689484;
        }

        public partial class Raw
        {
            /// <summary>
            /// A raw resource id. The file behind it is read back as bytes rather than as a
            /// compiled value.
            /// </summary>
            public const int tickSend = 2131099653;
        }

        public partial class String
        {
            /// <summary>
            /// StringResources wraps many of these ids in properties, and LoginTask passes Cancel
            /// straight to GetString for its dialog's negative button. The same id can therefore
            /// serve several screens, and changing its text changes all of them.
            /// </summary>
            public const int Cancel = 2131296952;
            public const int Change = 2131296953;
            public const int Close = 2131296954;
            public const int DatabaseMigrationMessage = 2131296955;
            public const int DemoDriverSnapshotDialogMessage = 2131296956;
            public const int DemoDriverSnapshotDialogTitle = 2131296957;
            public const int DemoDriverTermsAndConditionsDialogMessage = 2131296958;
            public const int DemoDriverTermsAndConditionsDialogTitle = 2131296959;
            public const int DriverStateD = 2131296960;
            public const int DriverStateOFF = 2131296961;
            public const int DriverStateON = 2131296962;
            public const int DriverStateSB = 2131296963;
            public const int LogbookProgressDialogMessage = 2131296964;
            public const int MainscreenProgressDialogMessage = 2131296965;
            public const int Message_NotSent = 2131296966;
            public const int MessagesEmptyMessage = 2131296967;
            public const int Modal_DeviceInformation_AppVersionLabel = 2131296968;
            public const int Modal_DeviceInformation_DeviceIDLabel = 2131296969;
            public const int Modal_DeviceInformation_DeviceRegoLabel = 2131296970;
            public const int Modal_DeviceInformation_FriendlyNameLabel = 2131296971;
            public const int Modal_DeviceInformation_PassphraseLabel = 2131296972;
            public const int No = 2131296973;
            public const int Ok = 2131296974;
            public const int Remarks = 2131296975;
            public const int Retry = 2131296976;
            public const int SUTS_MAX_CHARACTERS_REACHED = 2131296977;
            public const int SignUpEmptyCellNumberErrorMessage = 2131296978;
            public const int SignUpEmptyFirstNameErrorMessage = 2131296979;
            public const int SignUpEmptyLastNameErrorMessage = 2131296980;
            public const int SignUpEmptyZipCodeErrorMessage = 2131296981;
            public const int SignUpInvalidEmailErrorMessage = 2131296982;
            public const int SnapshotDialogMessage = 2131296983;
            public const int SnapshotDialogTitle = 2131296984;
            public const int ToDrive_DistanceLimitationMessage = 2131296985;
            public const int ToDrive_DistanceReadingWarning = 2131296986;
            public const int ToDrive_MeterReadingDecrement = 2131296987;
            public const int ToDrive_NoDistanceWarningMessage = 2131296988;
            public const int Yes = 2131296989;
            public const int errormissingrego = 2131296990;
            public const int fail = 2131296991;
            public const int gms_update_required_cancel = 2131296992;
            public const int gms_update_required_do_not_show = 2131296993;
            public const int gms_update_required_message = 2131296994;
            public const int gms_update_required_ok = 2131296995;
            public const int gms_update_required_title = 2131296996;
            public const int help_url = 2131296997;
            public const int location = 2131296998;
            public const int pass = 2131296999;
            public const int str_confirm_logout = 2131297000;
            public const int str_logbook_note = 2131297001;
        }

        public partial class Style
        {
            /// <summary>
            /// Style ids, applied as themes or text appearances rather than read as values.
            /// </summary>
            public const int AppTheme = 2131558400;
            public const int edit_text_dark = 2131558401;
            public const int vehicle_hint = 2131558402;
        }

        public partial class Xml
        {
            /// <summary>
            /// The id of an xml resource. Unlike a raw file, its content is parsed by the Android
            /// resource system.
            /// </summary>
            public const int app_settings = 2131034112;
        }

        public partial class Styleable
        {
            /// <summary>
            /// This array holds the attribute ids of FontFitTextView in a fixed order. The array is
            /// passed to ObtainStyledAttributes, and the index constants below select entries in
            /// the returned TypedArray.
            /// </summary>
            public static int[] FontFitTextView = new int[] { 2130771968, 2130771969 };
            /// <summary>
            /// Each index has to match the array's order: index 0 is 2130771968, read as
            /// maxTextSize, and index 1 is 2130771969, read as sizeMatchKey. Reordering the array
            /// without changing these indexes swaps the two attributes.
            /// </summary>
            public const int FontFitTextView_maxTextSize = 0;
            public const int FontFitTextView_sizeMatchKey = 1;
        }
    }
}
#pragma warning restore 1591
