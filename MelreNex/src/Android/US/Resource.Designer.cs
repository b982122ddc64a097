#pragma warning disable 1591

namespace MelreNex.Android.US
{
	public partial class Resource
	{
		public partial class Dimension
		{
			public const int abc_action_bar_content_inset_material = 2131230749;
			
			public const int abc_action_bar_default_height_material = 2131230737;
			
			public const int abc_action_bar_default_padding_end_material = 2131230750;
			
			public const int abc_action_bar_default_padding_start_material = 2131230751;
			
			public const int abc_action_bar_icon_vertical_padding_material = 2131230753;
			
			public const int abc_action_bar_overflow_padding_end_material = 2131230754;
			
			public const int abc_action_bar_overflow_padding_start_material = 2131230755;
			
			public const int abc_action_bar_progress_bar_size = 2131230738;
			
			public const int abc_action_bar_stacked_max_height = 2131230756;
			
			public const int abc_action_bar_stacked_tab_max_width = 2131230757;
			
			public const int abc_action_bar_subtitle_bottom_margin_material = 2131230758;
			
			public const int abc_action_bar_subtitle_top_margin_material = 2131230759;
			
			public const int abc_action_button_min_height_material = 2131230760;
			
			public const int abc_action_button_min_width_material = 2131230761;
			
			public const int abc_action_button_min_width_overflow_material = 2131230762;
			
			public const int abc_alert_dialog_button_bar_height = 2131230736;
			
			public const int abc_button_inset_horizontal_material = 2131230763;
			
			public const int abc_button_inset_vertical_material = 2131230764;
			
			public const int abc_button_padding_horizontal_material = 2131230765;
			
			public const int abc_button_padding_vertical_material = 2131230766;
			
			public const int abc_config_prefDialogWidth = 2131230741;
			
			public const int abc_control_corner_material = 2131230767;
			
			public const int abc_control_inset_material = 2131230768;
			
			public const int abc_control_padding_material = 2131230769;
			
			public const int abc_dialog_fixed_height_major = 2131230742;
			
			public const int abc_dialog_fixed_height_minor = 2131230743;
			
			public const int abc_dialog_fixed_width_major = 2131230744;
			
			public const int abc_dialog_fixed_width_minor = 2131230745;
			
			public const int abc_dialog_list_padding_vertical_material = 2131230770;
			
			public const int abc_dialog_min_width_major = 2131230746;
			
			public const int abc_dialog_min_width_minor = 2131230747;
			
			public const int abc_dialog_padding_material = 2131230771;
			
			public const int abc_dialog_padding_top_material = 2131230772;
			
			public const int abc_disabled_alpha_material_dark = 2131230773;
			
			public const int abc_disabled_alpha_material_light = 2131230774;
			
			public const int abc_dropdownitem_icon_width = 2131230775;
			
			public const int abc_dropdownitem_text_padding_left = 2131230776;
			
			public const int abc_dropdownitem_text_padding_right = 2131230777;
			
			public const int abc_edit_text_inset_bottom_material = 2131230778;
			
			public const int abc_edit_text_inset_horizontal_material = 2131230779;
			
			public const int abc_edit_text_inset_top_material = 2131230780;
			
			public const int abc_floating_window_z = 2131230781;
			
			public const int abc_list_item_padding_horizontal_material = 2131230782;
			
			public const int abc_panel_menu_list_width = 2131230783;
			
			public const int abc_search_view_preferred_width = 2131230784;
			
			public const int abc_search_view_text_min_width = 2131230748;
			
			public const int abc_seekbar_track_background_height_material = 2131230785;
			
			public const int abc_seekbar_track_progress_height_material = 2131230786;
			
			public const int abc_select_dialog_padding_start_material = 2131230787;
			
			public const int abc_switch_padding = 2131230752;
			
			public const int abc_text_size_body_1_material = 2131230788;
			
			public const int abc_text_size_body_2_material = 2131230789;
			
			public const int abc_text_size_button_material = 2131230790;
			
			public const int abc_text_size_caption_material = 2131230791;
			
			public const int abc_text_size_display_1_material = 2131230792;
			
			public const int abc_text_size_display_2_material = 2131230793;
			
			public const int abc_text_size_display_3_material = 2131230794;
			
			public const int abc_text_size_display_4_material = 2131230795;
			
			public const int abc_text_size_headline_material = 2131230796;
			
			public const int abc_text_size_large_material = 2131230797;
			
			public const int abc_text_size_medium_material = 2131230798;
			
			public const int abc_text_size_menu_material = 2131230799;
			
			public const int abc_text_size_small_material = 2131230800;
			
			public const int abc_text_size_subhead_material = 2131230801;
			
			public const int abc_text_size_subtitle_material_toolbar = 2131230739;
			
			public const int abc_text_size_title_material = 2131230802;
			
			public const int abc_text_size_title_material_toolbar = 2131230740;
			
			public const int action_button_height = 2131230930;
			
			public const int action_button_height_nz = 2131230936;
			
			public const int action_button_margin_left_nz = 2131230941;
			
			public const int action_button_margin_right_nz = 2131230940;
			
			public const int action_button_padding_left = 2131230931;
			
			public const int action_button_padding_left_nz = 2131230937;
			
			public const int action_button_padding_right = 2131230932;
			
			public const int action_button_padding_right_nz = 2131230938;
			
			public const int action_button_padding_top = 2131230933;
			
			public const int action_button_padding_top_nz = 2131230939;
			
			public const int action_button_text = 2131230928;
			
			public const int action_button_text_nz = 2131230934;
			
			public const int action_button_width = 2131230929;
			
			public const int action_button_width_nz = 2131230935;
			
			public const int activity_horizontal_margin = 2131230857;
			
			public const int activity_vertical_margin = 2131230858;
			
			public const int addnote_button_left_margin = 2131230916;
			
			public const int addnote_button_text = 2131230917;
			
			public const int addnote_button_width = 2131230915;
			
			public const int anchor_size = 2131231023;
			
			public const int app_version_margin = 2131231108;
			
			public const int app_version_padding = 2131231107;
			
			public const int badge_bar_size = 2131231010;
			
			public const int badge_pos = 2131231013;
			
			public const int badge_subtitle = 2131231012;
			
			public const int badge_title = 2131231011;
			
			public const int button_height = 2131230892;
			
			public const int button_height_v2 = 2131231120;
			
			public const int button_text = 2131230893;
			
			public const int cardview_compat_inset_shadow = 2131230733;
			
			public const int cardview_default_elevation = 2131230734;
			
			public const int cardview_default_radius = 2131230735;
			
			public const int daybutton_text = 2131230890;
			
			public const int daylist_left_margin = 2131230897;
			
			public const int daylist_location_width = 2131230898;
			
			public const int daylist_status_image_size = 2131230894;
			
			public const int daylist_status_left_margin = 2131230896;
			
			public const int daylist_status_top_margin = 2131230895;
			
			public const int daysummary_text = 2131230919;
			
			public const int dayview_button_height = 2131230943;
			
			public const int dayview_button_width = 2131230942;
			
			public const int design_appbar_elevation = 2131230819;
			
			public const int design_bottom_sheet_modal_elevation = 2131230820;
			
			public const int design_bottom_sheet_modal_peek_height = 2131230821;
			
			public const int design_fab_border_width = 2131230822;
			
			public const int design_fab_elevation = 2131230823;
			
			public const int design_fab_image_size = 2131230824;
			
			public const int design_fab_size_mini = 2131230825;
			
			public const int design_fab_size_normal = 2131230826;
			
			public const int design_fab_translation_z_pressed = 2131230827;
			
			public const int design_navigation_elevation = 2131230828;
			
			public const int design_navigation_icon_padding = 2131230829;
			
			public const int design_navigation_icon_size = 2131230830;
			
			public const int design_navigation_max_width = 2131230811;
			
			public const int design_navigation_padding_bottom = 2131230831;
			
			public const int design_navigation_separator_vertical_padding = 2131230832;
			
			public const int design_snackbar_action_inline_max_width = 2131230812;
			
			public const int design_snackbar_background_corner_radius = 2131230813;
			
			public const int design_snackbar_elevation = 2131230833;
			
			public const int design_snackbar_extra_spacing_horizontal = 2131230814;
			
			public const int design_snackbar_max_width = 2131230815;
			
			public const int design_snackbar_min_width = 2131230816;
			
			public const int design_snackbar_padding_horizontal = 2131230834;
			
			public const int design_snackbar_padding_vertical = 2131230835;
			
			public const int design_snackbar_padding_vertical_2lines = 2131230817;
			
			public const int design_snackbar_text_size = 2131230836;
			
			public const int design_tab_max_width = 2131230837;
			
			public const int design_tab_scrollable_min_width = 2131230818;
			
			public const int design_tab_text_size = 2131230838;
			
			public const int design_tab_text_size_2line = 2131230839;
			
			public const int dialogmessage_left_right_padding = 2131230958;
			
			public const int dialogmessage_top_bottom_padding = 2131230959;
			
			public const int disabled_alpha_material_dark = 2131230803;
			
			public const int disabled_alpha_material_light = 2131230804;
			
			public const int finishwork_progresswheel_bar_width = 2131231008;
			
			public const int finishwork_progresswheel_size = 2131231007;
			
			public const int finishwork_progresswheel_text = 2131231009;
			
			public const int group_label = 2131230922;
			
			public const int hide_button_bottom_margin = 2131230947;
			
			public const int hide_button_right_margin = 2131230948;
			
			public const int hide_button_text = 2131230946;
			
			public const int highlight_alpha_material_colored = 2131230805;
			
			public const int highlight_alpha_material_dark = 2131230806;
			
			public const int highlight_alpha_material_light = 2131230807;
			
			public const int home_page_button_icon_size = 2131231109;
			
			public const int home_page_subtitle_margin = 2131231110;
			
			public const int home_page_title_margin = 2131231111;
			
			public const int info_panel_text = 2131230961;
			
			public const int input_form_right_margin = 2131230862;
			
			public const int inspection_label_width = 2131230911;
			
			public const int inspection_label_with_icon_width = 2131230912;
			
			public const int inspection_notebutton_offset = 2131230910;
			
			public const int inspection_radio_height = 2131231043;
			
			public const int inspection_radio_text = 2131231044;
			
			public const int inspection_radio_width = 2131231042;
			
			public const int inspectionrego_offset = 2131230903;
			
			public const int inspectionrego_text = 2131230904;
			
			public const int inspectionstatus_box_height = 2131230909;
			
			public const int inspectionstatus_box_width = 2131230908;
			
			public const int inspectionstatus_height = 2131230907;
			
			public const int inspectionstatus_text = 2131230905;
			
			public const int inspectionstatus_width = 2131230906;
			
			public const int item_touch_helper_max_drag_scroll_per_frame = 2131230730;
			
			public const int item_touch_helper_swipe_escape_max_velocity = 2131230731;
			
			public const int item_touch_helper_swipe_escape_velocity = 2131230732;
			
			public const int landingscreen_app_subtitle = 2131230883;
			
			public const int landingscreen_app_title = 2131230882;
			
			public const int landingscreen_first_button_top_margin = 2131231116;
			
			public const int landingscreen_link = 2131230884;
			
			public const int landingscreen_link_top_margin = 2131230886;
			
			public const int landingscreen_logo_size = 2131230881;
			
			public const int landingscreen_logo_top_margin = 2131230885;
			
			public const int landingscreen_second_button_top_margin = 2131231117;
			
			public const int large_text = 2131230900;
			
			public const int mainstatus_button_text = 2131230960;
			
			public const int manualwork_form_top_margin = 2131231037;
			
			public const int manualwork_info_panel_show = 2131231041;
			
			public const int manualwork_sliding_panel_height = 2131231036;
			
			public const int manualwork_timeline_container_height = 2131231038;
			
			public const int manualwork_timeline_offset = 2131231040;
			
			public const int manualwork_timeline_ypos = 2131231039;
			
			public const int material_base_padding = 2131231094;
			
			public const int material_bottom_button_bar_elevation = 2131231103;
			
			public const int material_icon_block_width = 2131231095;
			
			public const int material_input_screen_text_size = 2131231102;
			
			public const int material_list_item_height = 2131231098;
			
			public const int material_secondary_text_opacity = 2131231101;
			
			public const int material_small_padding = 2131231097;
			
			public const int material_touchable_icon_padding = 2131231096;
			
			public const int medium_text = 2131230901;
			
			public const int modal_width = 2131231047;
			
			public const int modalheader_text = 2131230891;
			
			public const int navigation_header_height = 2131231106;
			
			public const int notes_button_text = 2131230945;
			
			public const int notification_large_icon_height = 2131230808;
			
			public const int notification_large_icon_width = 2131230809;
			
			public const int notification_subtext_size = 2131230810;
			
			public const int odo_label = 2131230923;
			
			public const int overlay_animation_alpha_end = 2131231091;
			
			public const int overlay_animation_alpha_start = 2131231092;
			
			public const int overlay_frame_alpha_start = 2131231093;
			
			public const int panel_text = 2131230925;
			
			public const int period_layout_min_ypos = 2131231035;
			
			public const int period_layout_min_ypos_us = 2131231119;
			
			public const int period_layout_offset = 2131231033;
			
			public const int period_layout_offset_us = 2131231034;
			
			public const int pin_height = 2131230972;
			
			public const int pin_offset = 2131230967;
			
			public const int pin_radius = 2131230968;
			
			public const int pin_stroke_width = 2131230969;
			
			public const int pin_text = 2131230970;
			
			public const int pin_width = 2131230971;
			
			public const int place_autocomplete_button_padding = 2131230720;
			
			public const int place_autocomplete_powered_by_google_height = 2131230728;
			
			public const int place_autocomplete_powered_by_google_start = 2131230729;
			
			public const int place_autocomplete_prediction_height = 2131230723;
			
			public const int place_autocomplete_prediction_horizontal_margin = 2131230724;
			
			public const int place_autocomplete_prediction_primary_text = 2131230725;
			
			public const int place_autocomplete_prediction_secondary_text = 2131230726;
			
			public const int place_autocomplete_progress_horizontal_margin = 2131230722;
			
			public const int place_autocomplete_progress_size = 2131230721;
			
			public const int place_autocomplete_separator_start = 2131230727;
			
			public const int popup_buttonLayout_padding_bottom = 2131231082;
			
			public const int popup_buttonLayout_padding_left = 2131231084;
			
			public const int popup_buttonLayout_padding_right = 2131231083;
			
			public const int popup_buttonLayout_padding_top = 2131231081;
			
			public const int popup_cardLayout_margin_top = 2131231089;
			
			public const int popup_cardLayout_padding_bottom = 2131231086;
			
			public const int popup_cardLayout_padding_left = 2131231087;
			
			public const int popup_cardLayout_padding_right = 2131231088;
			
			public const int popup_cardLayout_padding_top = 2131231085;
			
			public const int popup_container_padding_bottom = 2131231054;
			
			public const int popup_container_padding_left = 2131231052;
			
			public const int popup_container_padding_right = 2131231053;
			
			public const int popup_container_padding_top = 2131231055;
			
			public const int popup_detailsLayout_margin_inner = 2131231115;
			
			public const int popup_detailsLayout_margin_left = 2131231079;
			
			public const int popup_detailsLayout_margin_right = 2131231080;
			
			public const int popup_detailsLayout_margin_top = 2131231114;
			
			public const int popup_details_margin_top = 2131231090;
			
			public const int popup_details_section_margin_top = 2131231078;
			
			public const int popup_grouplabel_margin_bottom = 2131231061;
			
			public const int popup_grouplabel_text_size = 2131231062;
			
			public const int popup_header_height = 2131231056;
			
			public const int popup_header_margin_bottom = 2131231075;
			
			public const int popup_header_margin_leftRight = 2131231076;
			
			public const int popup_header_margin_top = 2131231074;
			
			public const int popup_header_minHeight = 2131231077;
			
			public const int popup_header_width = 2131231113;
			
			public const int popup_infograhic_icon_padding_bottom = 2131231067;
			
			public const int popup_infograhic_icon_padding_top = 2131231066;
			
			public const int popup_infograhic_label_padding_top = 2131231072;
			
			public const int popup_infograhic_margin_left = 2131231069;
			
			public const int popup_infograhic_margin_right = 2131231070;
			
			public const int popup_infograhic_padding = 2131231068;
			
			public const int popup_infographic_label = 2131231065;
			
			public const int popup_infographic_label_size = 2131231073;
			
			public const int popup_infographic_large_text_size = 2131231063;
			
			public const int popup_infographic_margin_topBottom = 2131231071;
			
			public const int popup_infographic_medium_text_size = 2131231064;
			
			public const int popup_label_margin_bottom = 2131231060;
			
			public const int popup_label_margin_top = 2131231121;
			
			public const int popup_label_nz_thiner_width = 2131231059;
			
			public const int popup_label_nz_width = 2131231058;
			
			public const int popup_label_width = 2131231057;
			
			public const int popup_padding_bottom = 2131231050;
			
			public const int popup_padding_left = 2131231048;
			
			public const int popup_padding_leftRight = 2131231125;
			
			public const int popup_padding_right = 2131231049;
			
			public const int popup_padding_top = 2131231051;
			
			public const int progress_bar_text_size = 2131231124;
			
			public const int progress_dialog_text = 2131230914;
			
			public const int progress_text_size = 2131231046;
			
			public const int progresswheel_arrow_head_height_us = 2131231003;
			
			public const int progresswheel_arrow_head_width_us = 2131231004;
			
			public const int progresswheel_arrow_shaft_height_us = 2131231005;
			
			public const int progresswheel_arrow_shaft_width_us = 2131231006;
			
			public const int progresswheel_bar_size = 2131230994;
			
			public const int progresswheel_bar_size_us = 2131230999;
			
			public const int progresswheel_header = 2131230992;
			
			public const int progresswheel_header_us = 2131230997;
			
			public const int progresswheel_header_ypos = 2131230995;
			
			public const int progresswheel_header_ypos_us = 2131231002;
			
			public const int progresswheel_hint = 2131230993;
			
			public const int progresswheel_hint_us = 2131230998;
			
			public const int progresswheel_main = 2131230991;
			
			public const int progresswheel_main_us = 2131230996;
			
			public const int progresswheel_rim_width_us = 2131231000;
			
			public const int progresswheel_violation_radius_us = 2131231001;
			
			public const int radio_text = 2131230889;
			
			public const int region_bottom_margin = 2131230864;
			
			public const int region_icon_size = 2131230874;
			
			public const int region_top_margin = 2131230863;
			
			public const int reminder_tooltip_width = 2131231030;
			
			public const int ruleset_detail_circle_dash_size = 2131231100;
			
			public const int ruleset_detail_circle_size = 2131231099;
			
			public const int secondarybutton_top_margin = 2131230957;
			
			public const int secondarybutton_width = 2131230956;
			
			public const int setting_label = 2131230924;
			
			public const int setup_anchor_size = 2131231024;
			
			public const int setup_text = 2131230888;
			
			public const int setupscreen_btn_bottom_padding = 2131230872;
			
			public const int setupscreen_btn_top_padding = 2131230871;
			
			public const int setupscreen_button_container_topbottom_margin = 2131230870;
			
			public const int setupscreen_button_marginTop = 2131230876;
			
			public const int setupscreen_button_padding = 2131230875;
			
			public const int setupscreen_button_subtext = 2131230869;
			
			public const int setupscreen_button_text = 2131230868;
			
			public const int setupscreen_link_top_margin = 2131230867;
			
			public const int setupscreen_logo_size = 2131230865;
			
			public const int setupscreen_logo_top_margin = 2131230866;
			
			public const int setupscreen_regionlink_size = 2131230873;
			
			public const int slidingmenu_offset = 2131230963;
			
			public const int slidingmenu_section_group_title = 2131230964;
			
			public const int slidingmenu_section_item_height = 2131230965;
			
			public const int slidingmenu_section_item_icon = 2131230966;
			
			public const int slidingmenu_shadow_width = 2131230962;
			
			public const int small_text = 2131230902;
			
			public const int snapshot_anchor_size = 2131231027;
			
			public const int snapshot_button_text = 2131230944;
			
			public const int squarebutton_height = 2131230950;
			
			public const int squarebutton_paddingBottom = 2131230953;
			
			public const int squarebutton_paddingLeft = 2131230954;
			
			public const int squarebutton_paddingRight = 2131230955;
			
			public const int squarebutton_paddingTop = 2131230952;
			
			public const int squarebutton_text = 2131230951;
			
			public const int squarebutton_width = 2131230949;
			
			public const int status_menu_button_text_size = 2131231123;
			
			public const int status_panel_text = 2131230913;
			
			public const int status_text_size = 2131231045;
			
			public const int subitem_text = 2131230921;
			
			public const int summary_anchor_size = 2131231026;
			
			public const int summary_left_text = 2131230920;
			
			public const int summary_text_width = 2131230918;
			
			public const int superbuttontoast_button_x_padding = 2131230855;
			
			public const int superbuttontoast_buttondrawable_padding = 2131230856;
			
			public const int superbuttontoast_divider_width = 2131230854;
			
			public const int superbuttontoast_divider_y_margin = 2131230853;
			
			public const int superbuttontoast_layoutmargin_x = 2131230850;
			
			public const int superbuttontoast_layoutmargin_y = 2131230849;
			
			public const int superbuttontoast_textview_x_padding = 2131230851;
			
			public const int superbuttontoast_textview_y_padding = 2131230852;
			
			public const int superprogresstoast_progressbar_margin = 2131230846;
			
			public const int superprogresstoast_progressbar_width = 2131230847;
			
			public const int superprogresstoast_progressbar_x_padding = 2131230848;
			
			public const int supertoast_drawable_padding = 2131230843;
			
			public const int supertoast_textview_x_padding = 2131230844;
			
			public const int supertoast_textview_y_padding = 2131230845;
			
			public const int sync_progress_bar_height = 2131231112;
			
			public const int table_subtext = 2131230927;
			
			public const int table_text = 2131230926;
			
			public const int terms_dialog_leftright_margin = 2131230877;
			
			public const int terms_dialog_margin = 2131231122;
			
			public const int terms_dialog_topbottom_margin = 2131230878;
			
			public const int terms_header_text = 2131230879;
			
			public const int terms_scroll_padding = 2131230880;
			
			public const int textview_padding = 2131230842;
			
			public const int timeline_container_height = 2131230973;
			
			public const int timeline_detail_button_height = 2131230981;
			
			public const int timeline_detail_button_width = 2131230980;
			
			public const int timeline_detail_button_ypos = 2131230979;
			
			public const int timeline_height = 2131230974;
			
			public const int timeline_offset = 2131230975;
			
			public const int timeline_right_margin = 2131230976;
			
			public const int timeline_ruler_container_height = 2131230985;
			
			public const int timeline_ruler_height = 2131230984;
			
			public const int timeline_ruler_offset = 2131230982;
			
			public const int timeline_ruler_offset_us = 2131230983;
			
			public const int timeline_ruler_status_size = 2131230986;
			
			public const int timeline_ruler_status_size_us = 2131230987;
			
			public const int timeline_ruler_tick_size = 2131230988;
			
			public const int timeline_tick_font_size = 2131230978;
			
			public const int timeline_ypos = 2131230977;
			
			public const int timepicker_height = 2131231028;
			
			public const int timepicker_layout_height = 2131231029;
			
			public const int toast_sidemargin = 2131230841;
			
			public const int toast_yoffset = 2131230840;
			
			public const int toolbar_horizontal_padding = 2131231105;
			
			public const int vehicle_anchor_size = 2131231025;
			
			public const int vehicle_inspection_signature_pad_height = 2131231104;
			
			public const int verylarge_text = 2131230899;
			
			public const int violation_indicator_size = 2131231118;
			
			public const int violation_line_width = 2131231020;
			
			public const int violation_marker_offset = 2131231021;
			
			public const int violation_marker_period_offset = 2131231022;
			
			public const int violation_marker_size = 2131231019;
			
			public const int violation_tooltip_text_width = 2131231032;
			
			public const int violation_tooltip_width = 2131231031;
			
			public const int violations_container_padding_left_right = 2131230990;
			
			public const int violations_container_padding_top_bottom = 2131230989;
			
			public const int wdl_nextday_marker_offset = 2131231018;
			
			public const int wdl_nextday_marker_size = 2131231017;
			
			public const int wdl_today_marker_offset = 2131231015;
			
			public const int wdl_today_marker_size = 2131231014;
			
			public const int wdl_today_marker_ypos = 2131231016;
			
			public const int welcome_text = 2131230887;
			
			public const int welcome_text_bottom_margin = 2131230861;
			
			public const int welcome_text_top_margin = 2131230860;
			
			public const int welcome_text_width = 2131230859;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
	}
}
#pragma warning restore 1591
