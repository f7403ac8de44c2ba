#pragma warning disable 1591

namespace Selvolia.Medical.AlbuSoins.App.Droid.Albus {
    
    
    public partial class Resource {
        
        public partial class Layout {
            
            // aapt resource value: 0x7f040000
            public const int a_add_constante = 2130968576;
            
            // aapt resource value: 0x7f040001
            public const int a_add_element = 2130968577;
            
            // aapt resource value: 0x7f040002
            public const int a_add_new_constante = 2130968578;
            
            // aapt resource value: 0x7f040003
            public const int a_add_new_sequence = 2130968579;
            
            // aapt resource value: 0x7f040004
            public const int a_add_new_soin = 2130968580;
            
            // aapt resource value: 0x7f040005
            public const int a_add_note = 2130968581;
            
            // aapt resource value: 0x7f040006
            public const int a_add_photo = 2130968582;
            
            // aapt resource value: 0x7f040007
            public const int a_add_suivi_plaies = 2130968583;
            
            // aapt resource value: 0x7f040008
            public const int a_check_patient_list = 2130968584;
            
            // aapt resource value: 0x7f040009
            public const int a_check_patient_list_import = 2130968585;
            
            // aapt resource value: 0x7f04000a
            public const int a_check_patient_list_import_share = 2130968586;
            
            // aapt resource value: 0x7f04000b
            public const int a_check_patient_list_share = 2130968587;
            
            // aapt resource value: 0x7f04000c
            public const int a_constante_chart = 2130968588;
            
            // aapt resource value: 0x7f04000d
            public const int a_date_time_picker = 2130968589;
            
            // aapt resource value: 0x7f04000e
            public const int a_display_log = 2130968590;
            
            // aapt resource value: 0x7f04000f
            public const int a_display_logs = 2130968591;
            
            // aapt resource value: 0x7f040010
            public const int a_display_picture = 2130968592;
            
            // aapt resource value: 0x7f040011
            public const int a_display_qrcode = 2130968593;
            
            // aapt resource value: 0x7f040012
            public const int a_export_timeline_date = 2130968594;
            
            // aapt resource value: 0x7f040013
            public const int a_export_timeline_info = 2130968595;
            
            // aapt resource value: 0x7f040014
            public const int a_export_timeline_selection = 2130968596;
            
            // aapt resource value: 0x7f040015
            public const int a_home = 2130968597;
            
            // aapt resource value: 0x7f040016
            public const int a_inscr_clienttype = 2130968598;
            
            // aapt resource value: 0x7f040017
            public const int a_inscr_coordinates = 2130968599;
            
            // aapt resource value: 0x7f040018
            public const int a_inscr_infcount = 2130968600;
            
            // aapt resource value: 0x7f040019
            public const int a_inscr_password = 2130968601;
            
            // aapt resource value: 0x7f04001a
            public const int a_login = 2130968602;
            
            // aapt resource value: 0x7f04001b
            public const int a_memo = 2130968603;
            
            // aapt resource value: 0x7f04001c
            public const int a_network_version = 2130968604;
            
            // aapt resource value: 0x7f04001d
            public const int a_patient_form = 2130968605;
            
            // aapt resource value: 0x7f04001e
            public const int a_patients = 2130968606;
            
            // aapt resource value: 0x7f04001f
            public const int a_photo_picker = 2130968607;
            
            // aapt resource value: 0x7f040020
            public const int a_qrcode_scanner = 2130968608;
            
            // aapt resource value: 0x7f040021
            public const int a_receive_patient_illustration = 2130968609;
            
            // aapt resource value: 0x7f040022
            public const int a_report = 2130968610;
            
            // aapt resource value: 0x7f040023
            public const int a_see_patient = 2130968611;
            
            // aapt resource value: 0x7f040024
            public const int a_select_cabinet = 2130968612;
            
            // aapt resource value: 0x7f040025
            public const int a_select_constante_type = 2130968613;
            
            // aapt resource value: 0x7f040026
            public const int a_select_soin_type = 2130968614;
            
            // aapt resource value: 0x7f040027
            public const int a_sequence_recap = 2130968615;
            
            // aapt resource value: 0x7f040028
            public const int a_sequence_select = 2130968616;
            
            // aapt resource value: 0x7f040029
            public const int a_settings = 2130968617;
            
            // aapt resource value: 0x7f04002a
            public const int a_share_receive_patient = 2130968618;
            
            // aapt resource value: 0x7f04002b
            public const int a_signature = 2130968619;
            
            // aapt resource value: 0x7f04002c
            public const int a_suivi_plaies_enum = 2130968620;
            
            // aapt resource value: 0x7f04002d
            public const int a_suivi_plaies_enum_bandage = 2130968621;
            
            // aapt resource value: 0x7f04002e
            public const int a_suivi_plaies_enum_cleaning = 2130968622;
            
            // aapt resource value: 0x7f04002f
            public const int a_suivi_plaies_enum_stage = 2130968623;
            
            // aapt resource value: 0x7f040030
            public const int a_suivi_plaies_location = 2130968624;
            
            // aapt resource value: 0x7f040031
            public const int a_suivi_plaies_state = 2130968625;
            
            // aapt resource value: 0x7f040032
            public const int a_text_display = 2130968626;
            
            // aapt resource value: 0x7f040033
            public const int a_timeline = 2130968627;
            
            // aapt resource value: 0x7f040034
            public const int a_treatment_new = 2130968628;
            
            // aapt resource value: 0x7f040035
            public const int a_treatment_see = 2130968629;
            
            // aapt resource value: 0x7f040036
            public const int a_treatment_select = 2130968630;
            
            // aapt resource value: 0x7f040037
            public const int abc_action_bar_title_item = 2130968631;
            
            // aapt resource value: 0x7f040038
            public const int abc_action_bar_up_container = 2130968632;
            
            // aapt resource value: 0x7f040039
            public const int abc_action_menu_item_layout = 2130968633;
            
            // aapt resource value: 0x7f04003a
            public const int abc_action_menu_layout = 2130968634;
            
            // aapt resource value: 0x7f04003b
            public const int abc_action_mode_bar = 2130968635;
            
            // aapt resource value: 0x7f04003c
            public const int abc_action_mode_close_item_material = 2130968636;
            
            // aapt resource value: 0x7f04003d
            public const int abc_activity_chooser_view = 2130968637;
            
            // aapt resource value: 0x7f04003e
            public const int abc_activity_chooser_view_list_item = 2130968638;
            
            // aapt resource value: 0x7f04003f
            public const int abc_alert_dialog_button_bar_material = 2130968639;
            
            // aapt resource value: 0x7f040040
            public const int abc_alert_dialog_material = 2130968640;
            
            // aapt resource value: 0x7f040041
            public const int abc_alert_dialog_title_material = 2130968641;
            
            // aapt resource value: 0x7f040042
            public const int abc_cascading_menu_item_layout = 2130968642;
            
            // aapt resource value: 0x7f040043
            public const int abc_dialog_title_material = 2130968643;
            
            // aapt resource value: 0x7f040044
            public const int abc_expanded_menu_layout = 2130968644;
            
            // aapt resource value: 0x7f040045
            public const int abc_list_menu_item_checkbox = 2130968645;
            
            // aapt resource value: 0x7f040046
            public const int abc_list_menu_item_icon = 2130968646;
            
            // aapt resource value: 0x7f040047
            public const int abc_list_menu_item_layout = 2130968647;
            
            // aapt resource value: 0x7f040048
            public const int abc_list_menu_item_radio = 2130968648;
            
            // aapt resource value: 0x7f040049
            public const int abc_popup_menu_header_item_layout = 2130968649;
            
            // aapt resource value: 0x7f04004a
            public const int abc_popup_menu_item_layout = 2130968650;
            
            // aapt resource value: 0x7f04004b
            public const int abc_screen_content_include = 2130968651;
            
            // aapt resource value: 0x7f04004c
            public const int abc_screen_simple = 2130968652;
            
            // aapt resource value: 0x7f04004d
            public const int abc_screen_simple_overlay_action_mode = 2130968653;
            
            // aapt resource value: 0x7f04004e
            public const int abc_screen_toolbar = 2130968654;
            
            // aapt resource value: 0x7f04004f
            public const int abc_search_dropdown_item_icons_2line = 2130968655;
            
            // aapt resource value: 0x7f040050
            public const int abc_search_view = 2130968656;
            
            // aapt resource value: 0x7f040051
            public const int abc_select_dialog_material = 2130968657;
            
            // aapt resource value: 0x7f040052
            public const int abc_tooltip = 2130968658;
            
            // aapt resource value: 0x7f040053
            public const int browser_actions_context_menu_page = 2130968659;
            
            // aapt resource value: 0x7f040054
            public const int browser_actions_context_menu_row = 2130968660;
            
            // aapt resource value: 0x7f040055
            public const int common_datetimerow_edittext = 2130968661;
            
            // aapt resource value: 0x7f040056
            public const int common_empty_placeholder = 2130968662;
            
            // aapt resource value: 0x7f040057
            public const int common_numeric_edittext = 2130968663;
            
            // aapt resource value: 0x7f040058
            public const int common_selection_edittext = 2130968664;
            
            // aapt resource value: 0x7f040059
            public const int common_selection_spinner = 2130968665;
            
            // aapt resource value: 0x7f04005a
            public const int custom_dialog = 2130968666;
            
            // aapt resource value: 0x7f04005b
            public const int d_request_text = 2130968667;
            
            // aapt resource value: 0x7f04005c
            public const int design_bottom_navigation_item = 2130968668;
            
            // aapt resource value: 0x7f04005d
            public const int design_bottom_sheet_dialog = 2130968669;
            
            // aapt resource value: 0x7f04005e
            public const int design_layout_snackbar = 2130968670;
            
            // aapt resource value: 0x7f04005f
            public const int design_layout_snackbar_include = 2130968671;
            
            // aapt resource value: 0x7f040060
            public const int design_layout_tab_icon = 2130968672;
            
            // aapt resource value: 0x7f040061
            public const int design_layout_tab_text = 2130968673;
            
            // aapt resource value: 0x7f040062
            public const int design_menu_item_action_area = 2130968674;
            
            // aapt resource value: 0x7f040063
            public const int design_navigation_item = 2130968675;
            
            // aapt resource value: 0x7f040064
            public const int design_navigation_item_header = 2130968676;
            
            // aapt resource value: 0x7f040065
            public const int design_navigation_item_separator = 2130968677;
            
            // aapt resource value: 0x7f040066
            public const int design_navigation_item_subheader = 2130968678;
            
            // aapt resource value: 0x7f040067
            public const int design_navigation_menu = 2130968679;
            
            // aapt resource value: 0x7f040068
            public const int design_navigation_menu_item = 2130968680;
            
            // aapt resource value: 0x7f040069
            public const int design_text_input_password_icon = 2130968681;
            
            // aapt resource value: 0x7f04006a
            public const int expandabletoolbar = 2130968682;
            
            // aapt resource value: 0x7f04006b
            public const int f_all_patients = 2130968683;
            
            // aapt resource value: 0x7f04006c
            public const int f_qrcode_overlay = 2130968684;
            
            // aapt resource value: 0x7f04006d
            public const int f_recent_patients = 2130968685;
            
            // aapt resource value: 0x7f04006e
            public const int i_add_element = 2130968686;
            
            // aapt resource value: 0x7f04006f
            public const int i_add_element_deletable = 2130968687;
            
            // aapt resource value: 0x7f040070
            public const int i_cabinet = 2130968688;
            
            // aapt resource value: 0x7f040071
            public const int i_chart_marker = 2130968689;
            
            // aapt resource value: 0x7f040072
            public const int i_ddl_sample_list = 2130968690;
            
            // aapt resource value: 0x7f040073
            public const int i_ddl_sample_selected = 2130968691;
            
            // aapt resource value: 0x7f040074
            public const int i_display_logs_item = 2130968692;
            
            // aapt resource value: 0x7f040075
            public const int i_patient_all = 2130968693;
            
            // aapt resource value: 0x7f040076
            public const int i_patient_recent = 2130968694;
            
            // aapt resource value: 0x7f040077
            public const int i_photo_picker_camera = 2130968695;
            
            // aapt resource value: 0x7f040078
            public const int i_photo_picker_camera_btn = 2130968696;
            
            // aapt resource value: 0x7f040079
            public const int i_photo_picker_image = 2130968697;
            
            // aapt resource value: 0x7f04007a
            public const int i_report = 2130968698;
            
            // aapt resource value: 0x7f04007b
            public const int i_see_patient = 2130968699;
            
            // aapt resource value: 0x7f04007c
            public const int i_select_chart = 2130968700;
            
            // aapt resource value: 0x7f04007d
            public const int i_share_patient = 2130968701;
            
            // aapt resource value: 0x7f04007e
            public const int i_suivi_plaies_enum = 2130968702;
            
            // aapt resource value: 0x7f04007f
            public const int i_suivi_plaies_row = 2130968703;
            
            // aapt resource value: 0x7f040080
            public const int i_suivi_plaies_section = 2130968704;
            
            // aapt resource value: 0x7f040081
            public const int i_suivi_plaies_state_check = 2130968705;
            
            // aapt resource value: 0x7f040082
            public const int i_suivi_plaies_state_section = 2130968706;
            
            // aapt resource value: 0x7f040083
            public const int i_suivi_plaies_state_switch = 2130968707;
            
            // aapt resource value: 0x7f040084
            public const int i_timeline_export_row = 2130968708;
            
            // aapt resource value: 0x7f040085
            public const int i_timeline_row = 2130968709;
            
            // aapt resource value: 0x7f040086
            public const int i_timeline_section = 2130968710;
            
            // aapt resource value: 0x7f040087
            public const int i_treatment = 2130968711;
            
            // aapt resource value: 0x7f040088
            public const int lib_fastscroller = 2130968712;
            
            // aapt resource value: 0x7f040089
            public const int lib_sticky_index = 2130968713;
            
            // aapt resource value: 0x7f04008a
            public const int lib_sticky_row_details = 2130968714;
            
            // aapt resource value: 0x7f04008b
            public const int mtrl_layout_snackbar = 2130968715;
            
            // aapt resource value: 0x7f04008c
            public const int mtrl_layout_snackbar_include = 2130968716;
            
            // aapt resource value: 0x7f04008d
            public const int notification_action = 2130968717;
            
            // aapt resource value: 0x7f04008e
            public const int notification_action_tombstone = 2130968718;
            
            // aapt resource value: 0x7f04008f
            public const int notification_media_action = 2130968719;
            
            // aapt resource value: 0x7f040090
            public const int notification_media_cancel_action = 2130968720;
            
            // aapt resource value: 0x7f040091
            public const int notification_template_big_media = 2130968721;
            
            // aapt resource value: 0x7f040092
            public const int notification_template_big_media_custom = 2130968722;
            
            // aapt resource value: 0x7f040093
            public const int notification_template_big_media_narrow = 2130968723;
            
            // aapt resource value: 0x7f040094
            public const int notification_template_big_media_narrow_custom = 2130968724;
            
            // aapt resource value: 0x7f040095
            public const int notification_template_custom_big = 2130968725;
            
            // aapt resource value: 0x7f040096
            public const int notification_template_icon_group = 2130968726;
            
            // aapt resource value: 0x7f040097
            public const int notification_template_lines_media = 2130968727;
            
            // aapt resource value: 0x7f040098
            public const int notification_template_media = 2130968728;
            
            // aapt resource value: 0x7f040099
            public const int notification_template_media_custom = 2130968729;
            
            // aapt resource value: 0x7f04009a
            public const int notification_template_part_chronometer = 2130968730;
            
            // aapt resource value: 0x7f04009b
            public const int notification_template_part_time = 2130968731;
            
            // aapt resource value: 0x7f04009c
            public const int search_view = 2130968732;
            
            // aapt resource value: 0x7f04009d
            public const int select_dialog_item_material = 2130968733;
            
            // aapt resource value: 0x7f04009e
            public const int select_dialog_multichoice_material = 2130968734;
            
            // aapt resource value: 0x7f04009f
            public const int select_dialog_singlechoice_material = 2130968735;
            
            // aapt resource value: 0x7f0400a0
            public const int signature_pad_layout = 2130968736;
            
            // aapt resource value: 0x7f0400a1
            public const int suggest_item = 2130968737;
            
            // aapt resource value: 0x7f0400a2
            public const int support_simple_spinner_dropdown_item = 2130968738;
            
            // aapt resource value: 0x7f0400a3
            public const int toolbar = 2130968739;
            
            // aapt resource value: 0x7f0400a4
            public const int welcome_explanation = 2130968740;
            
            // aapt resource value: 0x7f0400a5
            public const int zxingscanneractivitylayout = 2130968741;
            
            // aapt resource value: 0x7f0400a6
            public const int zxingscannerfragmentlayout = 2130968742;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public partial class Mipmap {
            
            // aapt resource value: 0x7f030000
            public const int ic_launcher = 2130903040;
            
            // aapt resource value: 0x7f030001
            public const int ic_launcher_foreground = 2130903041;
            
            // aapt resource value: 0x7f030002
            public const int ic_launcher_round = 2130903042;
            
            static Mipmap() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Mipmap() {
            }
        }
        
        public partial class Raw {
            
            // aapt resource value: 0x7f090000
            public const int sample1 = 2131296256;
            
            // aapt resource value: 0x7f090001
            public const int sample2 = 2131296257;
            
            // aapt resource value: 0x7f090002
            public const int sample3 = 2131296258;
            
            // aapt resource value: 0x7f090003
            public const int sample4 = 2131296259;
            
            // aapt resource value: 0x7f090004
            public const int sample5 = 2131296260;
            
            static Raw() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Raw() {
            }
        }
        
        public partial class String {
            
            // aapt resource value: 0x7f10000d
            public const int abc_action_bar_home_description = 2131755021;
            
            // aapt resource value: 0x7f10000e
            public const int abc_action_bar_up_description = 2131755022;
            
            // aapt resource value: 0x7f10000f
            public const int abc_action_menu_overflow_description = 2131755023;
            
            // aapt resource value: 0x7f100010
            public const int abc_action_mode_done = 2131755024;
            
            // aapt resource value: 0x7f100011
            public const int abc_activity_chooser_view_see_all = 2131755025;
            
            // aapt resource value: 0x7f100012
            public const int abc_activitychooserview_choose_application = 2131755026;
            
            // aapt resource value: 0x7f100013
            public const int abc_capital_off = 2131755027;
            
            // aapt resource value: 0x7f100014
            public const int abc_capital_on = 2131755028;
            
            // aapt resource value: 0x7f100015
            public const int abc_menu_alt_shortcut_label = 2131755029;
            
            // aapt resource value: 0x7f100016
            public const int abc_menu_ctrl_shortcut_label = 2131755030;
            
            // aapt resource value: 0x7f100017
            public const int abc_menu_delete_shortcut_label = 2131755031;
            
            // aapt resource value: 0x7f100018
            public const int abc_menu_enter_shortcut_label = 2131755032;
            
            // aapt resource value: 0x7f100019
            public const int abc_menu_function_shortcut_label = 2131755033;
            
            // aapt resource value: 0x7f10001a
            public const int abc_menu_meta_shortcut_label = 2131755034;
            
            // aapt resource value: 0x7f10001b
            public const int abc_menu_shift_shortcut_label = 2131755035;
            
            // aapt resource value: 0x7f10001c
            public const int abc_menu_space_shortcut_label = 2131755036;
            
            // aapt resource value: 0x7f10001d
            public const int abc_menu_sym_shortcut_label = 2131755037;
            
            // aapt resource value: 0x7f10001e
            public const int abc_prepend_shortcut_label = 2131755038;
            
            // aapt resource value: 0x7f10001f
            public const int abc_search_hint = 2131755039;
            
            // aapt resource value: 0x7f100020
            public const int abc_searchview_description_clear = 2131755040;
            
            // aapt resource value: 0x7f100021
            public const int abc_searchview_description_query = 2131755041;
            
            // aapt resource value: 0x7f100022
            public const int abc_searchview_description_search = 2131755042;
            
            // aapt resource value: 0x7f100023
            public const int abc_searchview_description_submit = 2131755043;
            
            // aapt resource value: 0x7f100024
            public const int abc_searchview_description_voice = 2131755044;
            
            // aapt resource value: 0x7f100025
            public const int abc_shareactionprovider_share_with = 2131755045;
            
            // aapt resource value: 0x7f100026
            public const int abc_shareactionprovider_share_with_application = 2131755046;
            
            // aapt resource value: 0x7f100027
            public const int abc_toolbar_collapse_description = 2131755047;
            
            // aapt resource value: 0x7f100040
            public const int appName = 2131755072;
            
            // aapt resource value: 0x7f100000
            public const int appbar_scrolling_view_behavior = 2131755008;
            
            // aapt resource value: 0x7f100045
            public const int authorities = 2131755077;
            
            // aapt resource value: 0x7f100001
            public const int bottom_sheet_behavior = 2131755009;
            
            // aapt resource value: 0x7f100002
            public const int character_counter_content_description = 2131755010;
            
            // aapt resource value: 0x7f100003
            public const int character_counter_pattern = 2131755011;
            
            // aapt resource value: 0x7f100047
            public const int com_crashlytics_android_build_id = 2131755079;
            
            // aapt resource value: 0x7f10002b
            public const int common_google_play_services_enable_button = 2131755051;
            
            // aapt resource value: 0x7f10002c
            public const int common_google_play_services_enable_text = 2131755052;
            
            // aapt resource value: 0x7f10002d
            public const int common_google_play_services_enable_title = 2131755053;
            
            // aapt resource value: 0x7f10002e
            public const int common_google_play_services_install_button = 2131755054;
            
            // aapt resource value: 0x7f10002f
            public const int common_google_play_services_install_text = 2131755055;
            
            // aapt resource value: 0x7f100030
            public const int common_google_play_services_install_title = 2131755056;
            
            // aapt resource value: 0x7f100031
            public const int common_google_play_services_notification_channel_name = 2131755057;
            
            // aapt resource value: 0x7f100032
            public const int common_google_play_services_notification_ticker = 2131755058;
            
            // aapt resource value: 0x7f10002a
            public const int common_google_play_services_unknown_issue = 2131755050;
            
            // aapt resource value: 0x7f100033
            public const int common_google_play_services_unsupported_text = 2131755059;
            
            // aapt resource value: 0x7f100034
            public const int common_google_play_services_update_button = 2131755060;
            
            // aapt resource value: 0x7f100035
            public const int common_google_play_services_update_text = 2131755061;
            
            // aapt resource value: 0x7f100036
            public const int common_google_play_services_update_title = 2131755062;
            
            // aapt resource value: 0x7f100037
            public const int common_google_play_services_updating_text = 2131755063;
            
            // aapt resource value: 0x7f100038
            public const int common_google_play_services_wear_update_text = 2131755064;
            
            // aapt resource value: 0x7f100039
            public const int common_open_on_phone = 2131755065;
            
            // aapt resource value: 0x7f10003a
            public const int common_signin_button_text = 2131755066;
            
            // aapt resource value: 0x7f10003b
            public const int common_signin_button_text_long = 2131755067;
            
            // aapt resource value: 0x7f100041
            public const int crashlyticsKey = 2131755073;
            
            // aapt resource value: 0x7f10004a
            public const int default_web_client_id = 2131755082;
            
            // aapt resource value: 0x7f100044
            public const int export_timeline_info_bottom = 2131755076;
            
            // aapt resource value: 0x7f100004
            public const int fab_transformation_scrim_behavior = 2131755012;
            
            // aapt resource value: 0x7f100005
            public const int fab_transformation_sheet_behavior = 2131755013;
            
            // aapt resource value: 0x7f10004b
            public const int firebase_database_url = 2131755083;
            
            // aapt resource value: 0x7f100048
            public const int gcm_defaultSenderId = 2131755080;
            
            // aapt resource value: 0x7f10004c
            public const int google_api_key = 2131755084;
            
            // aapt resource value: 0x7f100049
            public const int google_app_id = 2131755081;
            
            // aapt resource value: 0x7f10004d
            public const int google_crash_reporting_api_key = 2131755085;
            
            // aapt resource value: 0x7f10004e
            public const int google_storage_bucket = 2131755086;
            
            // aapt resource value: 0x7f100006
            public const int hide_bottom_view_on_scroll_behavior = 2131755014;
            
            // aapt resource value: 0x7f100007
            public const int mtrl_chip_close_icon_content_description = 2131755015;
            
            // aapt resource value: 0x7f100008
            public const int password_toggle_content_description = 2131755016;
            
            // aapt resource value: 0x7f100009
            public const int path_password_eye = 2131755017;
            
            // aapt resource value: 0x7f10000a
            public const int path_password_eye_mask_strike_through = 2131755018;
            
            // aapt resource value: 0x7f10000b
            public const int path_password_eye_mask_visible = 2131755019;
            
            // aapt resource value: 0x7f10000c
            public const int path_password_strike_through = 2131755020;
            
            // aapt resource value: 0x7f10004f
            public const int project_id = 2131755087;
            
            // aapt resource value: 0x7f100043
            public const int scan_qrcode_explanation = 2131755075;
            
            // aapt resource value: 0x7f10003f
            public const int search_hint = 2131755071;
            
            // aapt resource value: 0x7f100028
            public const int search_menu_title = 2131755048;
            
            // aapt resource value: 0x7f100042
            public const int share_receive_explanation = 2131755074;
            
            // aapt resource value: 0x7f10003e
            public const int signature_pad_caption_text = 2131755070;
            
            // aapt resource value: 0x7f10003c
            public const int signature_pad_clear_label_text = 2131755068;
            
            // aapt resource value: 0x7f10003d
            public const int signature_pad_prompt_text = 2131755069;
            
            // aapt resource value: 0x7f100029
            public const int status_bar_notification_info_overflow = 2131755049;
            
            // aapt resource value: 0x7f100046
            public const int versionText = 2131755078;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
    }
}
#pragma warning restore 1591
