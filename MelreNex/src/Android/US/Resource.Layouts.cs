#pragma warning disable 1591

namespace MelreNex.Android.US
{
    public partial class Resource
    {

        public partial class Id
        {
            
            static Id()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id()
            {
            }
        }
        
        public partial class Integer
        {
            
            // aapt resource value: 2131361794
            public const int abc_config_activityDefaultDur = 2131361794;
            
            // aapt resource value: 2131361795
            public const int abc_config_activityShortDur = 2131361795;
            
            // aapt resource value: 2131361793
            public const int abc_max_action_buttons = 2131361793;
            
            // aapt resource value: 2131361799
            public const int bottom_sheet_slide_duration = 2131361799;
            
            // aapt resource value: 2131361796
            public const int cancel_button_image_alpha = 2131361796;
            
            // aapt resource value: 2131361798
            public const int design_snackbar_text_max_lines = 2131361798;
            
            // aapt resource value: 2131361792
            public const int google_play_services_version = 2131361792;
            
            // aapt resource value: 2131361800
            public const int horisantalprogressbar_indeterminate_animduration = 2131361800;
            
            // aapt resource value: 2131361797
            public const int status_bar_notification_info_maxnum = 2131361797;
            
            // aapt resource value: 2131361801
            public const int overlay_animation_in_duration = 2131361801;
            
            // aapt resource value: 2131361802
            public const int overlay_animation_out_duration = 2131361802;
            
            // aapt resource value: 2131361803
            public const int overlay_frame_fade_duration = 2131361803;
            
            // aapt resource value: 2131361804
            public const int overlay_frame_fade_hold_duration = 2131361804;
            
            static Integer()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer()
            {
            }
        }
        
        public partial class Layout
        {
            
            // aapt resource value: 2130903040
            public const int abc_action_bar_title_item = 2130903040;
            
            // aapt resource value: 2130903041
            public const int abc_action_bar_up_container = 2130903041;
            
            // aapt resource value: 2130903042
            public const int abc_action_bar_view_list_nav_layout = 2130903042;
            
            // aapt resource value: 2130903043
            public const int abc_action_menu_item_layout = 2130903043;
            
            // aapt resource value: 2130903044
            public const int abc_action_menu_layout = 2130903044;
            
            // aapt resource value: 2130903045
            public const int abc_action_mode_bar = 2130903045;
            
            // aapt resource value: 2130903046
            public const int abc_action_mode_close_item_material = 2130903046;
            
            // aapt resource value: 2130903047
            public const int abc_activity_chooser_view = 2130903047;
            
            // aapt resource value: 2130903048
            public const int abc_activity_chooser_view_list_item = 2130903048;
            
            // aapt resource value: 2130903049
            public const int abc_alert_dialog_button_bar_material = 2130903049;
            
            // aapt resource value: 2130903050
            public const int abc_alert_dialog_material = 2130903050;
            
            // aapt resource value: 2130903051
            public const int abc_dialog_title_material = 2130903051;
            
            // aapt resource value: 2130903052
            public const int abc_expanded_menu_layout = 2130903052;
            
            // aapt resource value: 2130903053
            public const int abc_list_menu_item_checkbox = 2130903053;
            
            // aapt resource value: 2130903054
            public const int abc_list_menu_item_icon = 2130903054;
            
            // aapt resource value: 2130903055
            public const int abc_list_menu_item_layout = 2130903055;
            
            // aapt resource value: 2130903056
            public const int abc_list_menu_item_radio = 2130903056;
            
            // aapt resource value: 2130903057
            public const int abc_popup_menu_item_layout = 2130903057;
            
            // aapt resource value: 2130903058
            public const int abc_screen_content_include = 2130903058;
            
            // aapt resource value: 2130903059
            public const int abc_screen_simple = 2130903059;
            
            // aapt resource value: 2130903060
            public const int abc_screen_simple_overlay_action_mode = 2130903060;
            
            // aapt resource value: 2130903061
            public const int abc_screen_toolbar = 2130903061;
            
            // aapt resource value: 2130903062
            public const int abc_search_dropdown_item_icons_2line = 2130903062;
            
            // aapt resource value: 2130903063
            public const int abc_search_view = 2130903063;
            
            // aapt resource value: 2130903064
            public const int abc_select_dialog_material = 2130903064;
            
            // aapt resource value: 2130903065
            public const int AppSettingsScreen = 2130903065;
            
            // aapt resource value: 2130903066
            public const int AssociateDeviceScreen = 2130903066;
            
            // aapt resource value: 2130903067
            public const int CertifyLogbookEntriesScreen = 2130903067;
            
            // aapt resource value: 2130903068
            public const int ChangeVehicleScreen = 2130903068;
            
            // aapt resource value: 2130903069
            public const int DateDialogFragment = 2130903069;
            
            // aapt resource value: 2130903070
            public const int DemoDriverSignUp = 2130903070;
            
            // aapt resource value: 2130903071
            public const int DemoDriverTermsAndConditions = 2130903071;
            
            // aapt resource value: 2130903072
            public const int design_bottom_sheet_dialog = 2130903072;
            
            // aapt resource value: 2130903073
            public const int design_layout_snackbar = 2130903073;
            
            // aapt resource value: 2130903074
            public const int design_layout_snackbar_include = 2130903074;
            
            // aapt resource value: 2130903075
            public const int design_layout_tab_icon = 2130903075;
            
            // aapt resource value: 2130903076
            public const int design_layout_tab_text = 2130903076;
            
            // aapt resource value: 2130903077
            public const int design_menu_item_action_area = 2130903077;
            
            // aapt resource value: 2130903078
            public const int design_navigation_item = 2130903078;
            
            // aapt resource value: 2130903079
            public const int design_navigation_item_header = 2130903079;
            
            // aapt resource value: 2130903080
            public const int design_navigation_item_separator = 2130903080;
            
            // aapt resource value: 2130903081
            public const int design_navigation_item_subheader = 2130903081;
            
            // aapt resource value: 2130903082
            public const int design_navigation_menu = 2130903082;
            
            // aapt resource value: 2130903083
            public const int design_navigation_menu_item = 2130903083;
            
            // aapt resource value: 2130903084
            public const int DeviceInformationFragment = 2130903084;
            
            // aapt resource value: 2130903085
            public const int DeviceInformationScreen = 2130903085;
            
            // aapt resource value: 2130903086
            public const int DriverActionCentreScreen = 2130903086;
            
            // aapt resource value: 2130903087
            public const int DriverActionItemLayout = 2130903087;
            
            // aapt resource value: 2130903088
            public const int DriverSignUpOptions = 2130903088;
            
            // aapt resource value: 2130903089
            public const int DriveSafeScreen = 2130903089;
            
            // aapt resource value: 2130903090
            public const int dummy_layout = 2130903090;
            
            // aapt resource value: 2130903091
            public const int DutyLimitCountersLayout = 2130903091;
            
            // aapt resource value: 2130903092
            public const int DutyPeriodToggleInStateChangeLayout = 2130903092;
            
            // aapt resource value: 2130903093
            public const int DutyPeriodToggleLayout = 2130903093;
            
            // aapt resource value: 2130903094
            public const int EditLogbookEntryScreen = 2130903094;
            
            // aapt resource value: 2130903095
            public const int ExportDBDialog = 2130903095;
            
            // aapt resource value: 2130903096
            public const int HelpOverlay = 2130903096;
            
            // aapt resource value: 2130903097
            public const int hockeyapp_activity_expiry_info = 2130903097;
            
            // aapt resource value: 2130903098
            public const int hockeyapp_activity_feedback = 2130903098;
            
            // aapt resource value: 2130903099
            public const int hockeyapp_activity_login = 2130903099;
            
            // aapt resource value: 2130903100
            public const int hockeyapp_activity_update = 2130903100;
            
            // aapt resource value: 2130903101
            public const int hockeyapp_fragment_update = 2130903101;
            
            // aapt resource value: 2130903102
            public const int hockeyapp_view_feedback_message = 2130903102;
            
            // aapt resource value: 2130903103
            public const int HosRulesScreen = 2130903103;
            
            // aapt resource value: 2130903104
            public const int IncludeDriverActions = 2130903104;
            
            // aapt resource value: 2130903105
            public const int IncludeOnlineStatus = 2130903105;
            
            // aapt resource value: 2130903106
            public const int InpectionEditNotesScreen = 2130903106;
            
            // aapt resource value: 2130903107
            public const int InspectionChecklistScreen = 2130903107;
            
            // aapt resource value: 2130903108
            public const int InspectionGroupHeader = 2130903108;
            
            // aapt resource value: 2130903109
            public const int InspectionListFooter = 2130903109;
            
            // aapt resource value: 2130903110
            public const int InspectionListFooterUS = 2130903110;
            
            // aapt resource value: 2130903111
            public const int InspectionListItem = 2130903111;
            
            // aapt resource value: 2130903112
            public const int InspectionScreenFragment = 2130903112;
            
            // aapt resource value: 2130903113
            public const int LandingPageFragment = 2130903113;
            
            // aapt resource value: 2130903114
            public const int LandingScreen = 2130903114;
            
            // aapt resource value: 2130903115
            public const int LocationLayout = 2130903115;
            
            // aapt resource value: 2130903116
            public const int LogbookAdditionalDetailsLayout = 2130903116;
            
            // aapt resource value: 2130903117
            public const int LogbookAddNoteScreen = 2130903117;
            
            // aapt resource value: 2130903118
            public const int LogbookAddWorkDayInfoScreen = 2130903118;
            
            // aapt resource value: 2130903119
            public const int LogbookConfirmDetailsLayout = 2130903119;
            
            // aapt resource value: 2130903120
            public const int LogbookConfirmScreen = 2130903120;
            
            // aapt resource value: 2130903121
            public const int LogbookDayListFragment = 2130903121;
            
            // aapt resource value: 2130903122
            public const int LogbookDayListItemInactiveLayout = 2130903122;
            
            // aapt resource value: 2130903123
            public const int LogbookDayListItemLayout = 2130903123;
            
            // aapt resource value: 2130903124
            public const int LogbookDayViewScreen = 2130903124;
            
            // aapt resource value: 2130903125
            public const int LogbookDayViewScreenFragment = 2130903125;
            
            // aapt resource value: 2130903126
            public const int LogbookDutyStatusChangeScreen = 2130903126;
            
            // aapt resource value: 2130903127
            public const int LogbookDutyStatusInfographics = 2130903127;
            
            // aapt resource value: 2130903128
            public const int LogbookEditNotesScreen = 2130903128;
            
            // aapt resource value: 2130903129
            public const int LogbookEditNotesScreenUs = 2130903129;
            
            // aapt resource value: 2130903130
            public const int LogbookEntryHistoryItemLayout = 2130903130;
            
            // aapt resource value: 2130903131
            public const int LogbookEntryHistoryScreen = 2130903131;
            
            // aapt resource value: 2130903132
            public const int LogbookFeedbackScreen = 2130903132;
            
            // aapt resource value: 2130903133
            public const int LogbookHelpScreen = 2130903133;
            
            // aapt resource value: 2130903134
            public const int LogbookInvalidDeviceTimeScreen = 2130903134;
            
            // aapt resource value: 2130903135
            public const int LogbookLocationInputFragment = 2130903135;
            
            // aapt resource value: 2130903136
            public const int LogbookLocationLayout = 2130903136;
            
            // aapt resource value: 2130903137
            public const int LogbookMainScreen = 2130903137;
            
            // aapt resource value: 2130903138
            public const int LogbookMainScreenFragment = 2130903138;
            
            // aapt resource value: 2130903139
            public const int LogbookManualEntryErrorItemLayout = 2130903139;
            
            // aapt resource value: 2130903140
            public const int LogbookManualEntryErrorsScreen = 2130903140;
            
            // aapt resource value: 2130903141
            public const int LogbookManualEntryPreviousWork = 2130903141;
            
            // aapt resource value: 2130903142
            public const int LogbookManualEntrySummaryListItem = 2130903142;
            
            // aapt resource value: 2130903143
            public const int LogbookNoteItemLayout = 2130903143;
            
            // aapt resource value: 2130903144
            public const int LogbookOdometerLayout = 2130903144;
            
            // aapt resource value: 2130903145
            public const int LogbookPeriodSummaryFragmentUS = 2130903145;
            
            // aapt resource value: 2130903146
            public const int LogbookPeriodTimelineListItem = 2130903146;
            
            // aapt resource value: 2130903147
            public const int LogbookSnapshot = 2130903147;
            
            // aapt resource value: 2130903148
            public const int LogbookSnapshotEmailScreen = 2130903148;
            
            // aapt resource value: 2130903149
            public const int LogbookSnapshotSummary = 2130903149;
            
            // aapt resource value: 2130903150
            public const int LogbookTimeLayoutSingleLine = 2130903150;
            
            // aapt resource value: 2130903151
            public const int LogbookVehicleDetailsLayout = 2130903151;
            
            // aapt resource value: 2130903152
            public const int LoginFragment = 2130903152;
            
            // aapt resource value: 2130903153
            public const int LoginScreen = 2130903153;
            
            // aapt resource value: 2130903154
            public const int LogoutScreen = 2130903154;
            
            // aapt resource value: 2130903155
            public const int MessageThreadDeviceItemLayout = 2130903155;
            
            // aapt resource value: 2130903156
            public const int MessageThreadServerItemLayout = 2130903156;
            
            // aapt resource value: 2130903157
            public const int MessagingThreadScreen = 2130903157;
            
            // aapt resource value: 2130903158
            public const int nav_header = 2130903158;
            
            // aapt resource value: 2130903159
            public const int NewMessageScreen = 2130903159;
            
            // aapt resource value: 2130903160
            public const int notification_media_action = 2130903160;
            
            // aapt resource value: 2130903161
            public const int notification_media_cancel_action = 2130903161;
            
            // aapt resource value: 2130903162
            public const int notification_template_big_media = 2130903162;
            
            // aapt resource value: 2130903163
            public const int notification_template_big_media_narrow = 2130903163;
            
            // aapt resource value: 2130903164
            public const int notification_template_lines = 2130903164;
            
            // aapt resource value: 2130903165
            public const int notification_template_media = 2130903165;
            
            // aapt resource value: 2130903166
            public const int notification_template_part_chronometer = 2130903166;
            
            // aapt resource value: 2130903167
            public const int notification_template_part_time = 2130903167;
            
            // aapt resource value: 2130903168
            public const int NumericPadFragment = 2130903168;
            
            // aapt resource value: 2130903169
            public const int place_autocomplete_fragment = 2130903169;
            
            // aapt resource value: 2130903170
            public const int place_autocomplete_item_powered_by_google = 2130903170;
            
            // aapt resource value: 2130903171
            public const int place_autocomplete_item_prediction = 2130903171;
            
            // aapt resource value: 2130903172
            public const int place_autocomplete_progress = 2130903172;
            
            // aapt resource value: 2130903173
            public const int ProgressBars = 2130903173;
            
            // aapt resource value: 2130903174
            public const int QuickMessageListItemLayout = 2130903174;
            
            // aapt resource value: 2130903175
            public const int ReminderToolTip = 2130903175;
            
            // aapt resource value: 2130903176
            public const int RequestMoreInformation = 2130903176;
            
            // aapt resource value: 2130903177
            public const int RuleSetCard = 2130903177;
            
            // aapt resource value: 2130903178
            public const int RuleSetCardItem = 2130903178;
            
            // aapt resource value: 2130903179
            public const int RuleSetDetail = 2130903179;
            
            // aapt resource value: 2130903180
            public const int rulesetdetailrow = 2130903180;
            
            // aapt resource value: 2130903181
            public const int RuleSetSelectionDisabledPart = 2130903181;
            
            // aapt resource value: 2130903182
            public const int select_dialog_item_material = 2130903182;
            
            // aapt resource value: 2130903183
            public const int select_dialog_multichoice_material = 2130903183;
            
            // aapt resource value: 2130903184
            public const int select_dialog_singlechoice_material = 2130903184;
            
            // aapt resource value: 2130903185
            public const int SetupScreen = 2130903185;
            
            // aapt resource value: 2130903186
            public const int SetupScreen1 = 2130903186;
            
            // aapt resource value: 2130903187
            public const int SetupScreen2 = 2130903187;
            
            // aapt resource value: 2130903188
            public const int SlidingMenuFragment = 2130903188;
            
            // aapt resource value: 2130903189
            public const int SlidingMenuLayout = 2130903189;
            
            // aapt resource value: 2130903190
            public const int SlidingMenuSection = 2130903190;
            
            // aapt resource value: 2130903191
            public const int SlidingMenuSectionItem = 2130903191;
            
            // aapt resource value: 2130903192
            public const int SpinnerDropdownItemLayout = 2130903192;
            
            // aapt resource value: 2130903193
            public const int SpinnerItemLayout = 2130903193;
            
            // aapt resource value: 2130903194
            public const int SpinnerItemMainLayout = 2130903194;
            
            // aapt resource value: 2130903195
            public const int StateChangeButtonLayout = 2130903195;
            
            // aapt resource value: 2130903196
            public const int StatusBar = 2130903196;
            
            // aapt resource value: 2130903197
            public const int superactivitytoast = 2130903197;
            
            // aapt resource value: 2130903198
            public const int superactivitytoast_button = 2130903198;
            
            // aapt resource value: 2130903199
            public const int superactivitytoast_progresscircle = 2130903199;
            
            // aapt resource value: 2130903200
            public const int superactivitytoast_progresshorizontal = 2130903200;
            
            // aapt resource value: 2130903201
            public const int supercardtoast = 2130903201;
            
            // aapt resource value: 2130903202
            public const int supercardtoast_button = 2130903202;
            
            // aapt resource value: 2130903203
            public const int supercardtoast_progresscircle = 2130903203;
            
            // aapt resource value: 2130903204
            public const int supercardtoast_progresshorizontal = 2130903204;
            
            // aapt resource value: 2130903205
            public const int supertoast = 2130903205;
            
            // aapt resource value: 2130903206
            public const int support_simple_spinner_dropdown_item = 2130903206;
            
            // aapt resource value: 2130903207
            public const int Tardis = 2130903207;
            
            // aapt resource value: 2130903208
            public const int TardisActivityLayout = 2130903208;
            
            // aapt resource value: 2130903209
            public const int TermsAndConditionsFullScreen = 2130903209;
            
            // aapt resource value: 2130903210
            public const int TimeDialogFragment = 2130903210;
            
            // aapt resource value: 2130903211
            public const int toolbar = 2130903211;
            
            // aapt resource value: 2130903212
            public const int Tooltip = 2130903212;
            
            // aapt resource value: 2130903213
            public const int UpgradeMessageFragment = 2130903213;
            
            // aapt resource value: 2130903214
            public const int UserListItemLayout = 2130903214;
            
            // aapt resource value: 2130903215
            public const int VehicleListItemLayout = 2130903215;
            
            // aapt resource value: 2130903216
            public const int ViolationMarkerToolTip = 2130903216;
            
            // aapt resource value: 2130903217
            public const int ViolationMarkerToolTipUS = 2130903217;
            
            static Layout()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout()
            {
            }
        }
        
        public partial class Menu
        {
            
            // aapt resource value: 2131689472
            public const int ActionBarMenuBack = 2131689472;
            
            // aapt resource value: 2131689473
            public const int ActionBarMenuNewMessage = 2131689473;
            
            // aapt resource value: 2131689474
            public const int ActionBarMenuViewErrors = 2131689474;
            
            // aapt resource value: 2131689475
            public const int ActionModeEditEntries = 2131689475;
            
            // aapt resource value: 2131689476
            public const int HelpActionBar = 2131689476;
            
            // aapt resource value: 2131689477
            public const int LogbookActionBar = 2131689477;
            
            // aapt resource value: 2131689478
            public const int LogbookActionBar_US = 2131689478;
            
            // aapt resource value: 2131689479
            public const int LogbookActionBarDevMode = 2131689479;
            
            // aapt resource value: 2131689480
            public const int MessagingActionBar = 2131689480;
            
            // aapt resource value: 2131689481
            public const int navigation_menu = 2131689481;
            
            static Menu()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Menu()
            {
            }
        }
        
        public partial class Raw
        {
            
            // aapt resource value: 2131099648
            public const int checklist_nz = 2131099648;
            
            // aapt resource value: 2131099649
            public const int checklist_us = 2131099649;
            
            // aapt resource value: 2131099650
            public const int NewMessage = 2131099650;
            
            // aapt resource value: 2131099651
            public const int remotemanagerkey = 2131099651;
            
            // aapt resource value: 2131099652
            public const int Send = 2131099652;
            
            static Raw()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Raw()
            {
            }
        }
    }
}
#pragma warning restore 1591
