#pragma warning disable 1591

namespace Selvolia.Medical.AlbuSoins.App.Droid.Albus {
	public partial class Resource {
		public partial class Id {
			
			public const int ALT = 2131689597;
			
			public const int CTRL = 2131689598;
			
			public const int FUNCTION = 2131689599;
			
			public const int META = 2131689600;
			
			public const int SHIFT = 2131689601;
			
			public const int SYM = 2131689602;
			
			public const int accessibility_action_clickable_span = 2131689500;
			
			public const int accessibility_custom_action_0 = 2131689501;
			
			public const int accessibility_custom_action_1 = 2131689502;
			
			public const int accessibility_custom_action_10 = 2131689503;
			
			public const int accessibility_custom_action_11 = 2131689504;
			
			public const int accessibility_custom_action_12 = 2131689505;
			
			public const int accessibility_custom_action_13 = 2131689506;
			
			public const int accessibility_custom_action_14 = 2131689507;
			
			public const int accessibility_custom_action_15 = 2131689508;
			
			public const int accessibility_custom_action_16 = 2131689509;
			
			public const int accessibility_custom_action_17 = 2131689510;
			
			public const int accessibility_custom_action_18 = 2131689511;
			
			public const int accessibility_custom_action_19 = 2131689512;
			
			public const int accessibility_custom_action_2 = 2131689513;
			
			public const int accessibility_custom_action_20 = 2131689514;
			
			public const int accessibility_custom_action_21 = 2131689515;
			
			public const int accessibility_custom_action_22 = 2131689516;
			
			public const int accessibility_custom_action_23 = 2131689517;
			
			public const int accessibility_custom_action_24 = 2131689518;
			
			public const int accessibility_custom_action_25 = 2131689519;
			
			public const int accessibility_custom_action_26 = 2131689520;
			
			public const int accessibility_custom_action_27 = 2131689521;
			
			public const int accessibility_custom_action_28 = 2131689522;
			
			public const int accessibility_custom_action_29 = 2131689523;
			
			public const int accessibility_custom_action_3 = 2131689524;
			
			public const int accessibility_custom_action_30 = 2131689525;
			
			public const int accessibility_custom_action_31 = 2131689526;
			
			public const int accessibility_custom_action_4 = 2131689527;
			
			public const int accessibility_custom_action_5 = 2131689528;
			
			public const int accessibility_custom_action_6 = 2131689529;
			
			public const int accessibility_custom_action_7 = 2131689530;
			
			public const int accessibility_custom_action_8 = 2131689531;
			
			public const int accessibility_custom_action_9 = 2131689532;
			
			public const int action0 = 2131690020;
			
			public const int action_bar = 2131689899;
			
			public const int action_bar_activity_content = 2131689490;
			
			public const int action_bar_container = 2131689898;
			
			public const int action_bar_root = 2131689894;
			
			public const int action_bar_spinner = 2131689491;
			
			public const int action_bar_subtitle = 2131689864;
			
			public const int action_bar_title = 2131689863;
			
			public const int action_container = 2131690017;
			
			public const int action_context_bar = 2131689900;
			
			public const int action_divider = 2131690024;
			
			public const int action_empty_btn = 2131690041;
			
			public const int action_image = 2131690018;
			
			public const int action_menu_divider = 2131689492;
			
			public const int action_menu_presenter = 2131689493;
			
			public const int action_mode_bar = 2131689896;
			
			public const int action_mode_bar_stub = 2131689895;
			
			public const int action_mode_close_button = 2131689865;
			
			public const int action_text = 2131690019;
			
			public const int action_up_btn = 2131690039;
			
			public const int action_voice_btn = 2131690040;
			
			public const int actions = 2131690032;
			
			public const int activity_chooser_view_content = 2131689866;
			
			public const int add = 2131689577;
			
			public const int adjust_height = 2131689616;
			
			public const int adjust_width = 2131689617;
			
			public const int alertTitle = 2131689885;
			
			public const int all = 2131689611;
			
			public const int always = 2131689603;
			
			public const int appbar = 2131689745;
			
			public const int async = 2131689612;
			
			public const int auto = 2131689555;
			
			public const int background_image = 2131690043;
			
			public const int beginning = 2131689595;
			
			public const int blocking = 2131689613;
			
			public const int bottom = 2131689559;
			
			public const int browser_actions_header_text = 2131689916;
			
			public const int browser_actions_menu_item_icon = 2131689918;
			
			public const int browser_actions_menu_item_text = 2131689919;
			
			public const int browser_actions_menu_items = 2131689917;
			
			public const int browser_actions_menu_view = 2131689915;
			
			public const int btAction = 2131689974;
			
			public const int btAddElement = 2131689768;
			
			public const int btConnection = 2131689716;
			
			public const int btDeleteAll = 2131689667;
			
			public const int btExport = 2131689692;
			
			public const int btFogottenPassword = 2131689714;
			
			public const int btGo = 2131689761;
			
			public const int btLocateMe = 2131689730;
			
			public const int btPatientForm = 2131689756;
			
			public const int btPatients = 2131689699;
			
			public const int btRecordMemo = 2131689718;
			
			public const int btSeePatient = 2131689824;
			
			public const int btSendToDoc = 2131689674;
			
			public const int btSendToNurse = 2131689672;
			
			public const int btSettings = 2131689701;
			
			public const int btShare = 2131689700;
			
			public const int btSubscription = 2131689715;
			
			public const int btTryNetworkVersion = 2131689721;
			
			public const int buttonMemoNewRecord = 2131689719;
			
			public const int buttonPanel = 2131689872;
			
			public const int cancel_action = 2131690021;
			
			public const int caption = 2131690045;
			
			public const int cbRememberUser = 2131689713;
			
			public const int center = 2131689553;
			
			public const int center_horizontal = 2131689560;
			
			public const int center_vertical = 2131689561;
			
			public const int checkbox = 2131689892;
			
			public const int @checked = 2131690053;
			
			public const int chronometer = 2131690028;
			
			public const int clCoordinator = 2131689689;
			
			public const int clear_label = 2131690048;
			
			public const int clip_horizontal = 2131689608;
			
			public const int clip_vertical = 2131689609;
			
			public const int collapseActionView = 2131689604;
			
			public const int common_datetime_container = 2131689920;
			
			public const int common_datetime_iv = 2131689921;
			
			public const int common_numeric_et = 2131689925;
			
			public const int common_numeric_minus = 2131689926;
			
			public const int common_numeric_plus = 2131689927;
			
			public const int common_numeric_til = 2131689924;
			
			public const int common_placeholder_iv = 2131689922;
			
			public const int common_placeholder_tv = 2131689923;
			
			public const int common_selection_delete = 2131689930;
			
			public const int common_selection_et = 2131689929;
			
			public const int common_selection_select = 2131689931;
			
			public const int common_selection_spinner = 2131689933;
			
			public const int common_selection_spinner_container = 2131689932;
			
			public const int common_selection_til = 2131689928;
			
			public const int container = 2131689938;
			
			public const int content = 2131689888;
			
			public const int contentFrame = 2131690052;
			
			public const int contentPanel = 2131689875;
			
			public const int coordinator = 2131689939;
			
			public const int custom = 2131689882;
			
			public const int customPanel = 2131689881;
			
			public const int dark = 2131689621;
			
			public const int date = 2131689623;
			
			public const int decor_content_parent = 2131689897;
			
			public const int default_activity_button = 2131689869;
			
			public const int design_bottom_sheet = 2131689941;
			
			public const int design_menu_item_action_area = 2131689946;
			
			public const int design_menu_item_action_area_stub = 2131689945;
			
			public const int design_menu_item_text = 2131689944;
			
			public const int design_navigation_view = 2131689943;
			
			public const int dialog_button = 2131689934;
			
			public const int disableHome = 2131689587;
			
			public const int dotPatientBirthdate = 2131689728;
			
			public const int edit_query = 2131689901;
			
			public const int edtAntecedents = 2131689744;
			
			public const int edtCellPhone = 2131689738;
			
			public const int edtCity = 2131689735;
			
			public const int edtComplement = 2131689733;
			
			public const int edtConstanteName = 2131689636;
			
			public const int edtDescription = 2131689643;
			
			public const int edtDiseaseHistory = 2131689742;
			
			public const int edtDoctorPhone = 2131689740;
			
			public const int edtEmail = 2131689708;
			
			public const int edtFirstname = 2131689704;
			
			public const int edtHomePhone = 2131689737;
			
			public const int edtLastname = 2131689705;
			
			public const int edtLogin = 2131689711;
			
			public const int edtMemoDescription = 2131689720;
			
			public const int edtMultipleValues1 = 2131689633;
			
			public const int edtMultipleValues2 = 2131689634;
			
			public const int edtNote = 2131689641;
			
			public const int edtPassword = 2131689709;
			
			public const int edtPasswordconfirm = 2131689710;
			
			public const int edtPhone = 2131689706;
			
			public const int edtRelativePhone = 2131689739;
			
			public const int edtSingleValue = 2131689632;
			
			public const int edtSocialSecurityNumber = 2131689729;
			
			public const int edtStreet = 2131689732;
			
			public const int edtTag = 2131689644;
			
			public const int edtZipCode = 2131689734;
			
			public const int end = 2131689554;
			
			public const int end_padder = 2131690034;
			
			public const int enterAlways = 2131689547;
			
			public const int enterAlwaysCollapsed = 2131689548;
			
			public const int etAuthorEmail = 2131689774;
			
			public const int etAuthorFirstname = 2131689772;
			
			public const int etAuthorLastname = 2131689773;
			
			public const int etAuthorPhone = 2131689775;
			
			public const int etDetail = 2131689790;
			
			public const int etDosage = 2131689831;
			
			public const int etForme = 2131689833;
			
			public const int etLocation = 2131689820;
			
			public const int etName = 2131689830;
			
			public const int etNewDate = 2131689657;
			
			public const int etNote = 2131689834;
			
			public const int etPeriodEnd = 2131689684;
			
			public const int etPeriodStart = 2131689683;
			
			public const int etQuantity = 2131689832;
			
			public const int etRequestText = 2131689935;
			
			public const int exitUntilCollapsed = 2131689549;
			
			public const int expand_activities_button = 2131689867;
			
			public const int expanded_menu = 2131689891;
			
			public const int fab = 2131689653;
			
			public const int fabCreate = 2131689755;
			
			public const int fabImport = 2131689752;
			
			public const int fabOverlay = 2131689749;
			
			public const int fast_scroller = 2131689649;
			
			public const int fastscroller_bubble = 2131690011;
			
			public const int fastscroller_handle = 2131690012;
			
			public const int fill = 2131689576;
			
			public const int fill_horizontal = 2131689610;
			
			public const int fill_vertical = 2131689562;
			
			public const int filled = 2131689583;
			
			public const int @fixed = 2131689574;
			
			public const int flCell = 2131689965;
			
			public const int flContactAssistance = 2131689784;
			
			public const int flContinue = 2131689687;
			
			public const int flDateCustom = 2131689681;
			
			public const int flDateMonth = 2131689679;
			
			public const int flDateSinceExport = 2131689677;
			
			public const int flDateStart = 2131689676;
			
			public const int flDateWeek = 2131689678;
			
			public const int flDateYear = 2131689680;
			
			public const int flDisconnect = 2131689776;
			
			public const int flDisplayHelp = 2131689782;
			
			public const int flDisplayIdea = 2131689783;
			
			public const int flElement = 2131689952;
			
			public const int flElementDelete = 2131689951;
			
			public const int flElementInfo = 2131689950;
			
			public const int flErrorLog = 2131689962;
			
			public const int flErrorLogDelete = 2131689961;
			
			public const int flFriday = 2131689850;
			
			public const int flHomeInfos = 2131689693;
			
			public const int flHomePatient = 2131689696;
			
			public const int flMonday = 2131689842;
			
			public const int flNetwork = 2131689688;
			
			public const int flNetworkVersion = 2131689771;
			
			public const int flPatient = 2131689968;
			
			public const int flPhoto = 2131689722;
			
			public const int flRecordMemo = 2131689717;
			
			public const int flSaturday = 2131689852;
			
			public const int flSave = 2131689639;
			
			public const int flSaveDispense = 2131689640;
			
			public const int flScrollable = 2131689746;
			
			public const int flSeePatientAvatar = 2131689764;
			
			public const int flSharePatient = 2131689955;
			
			public const int flSunday = 2131689854;
			
			public const int flSync = 2131689781;
			
			public const int flThursday = 2131689848;
			
			public const int flTimeline = 2131689984;
			
			public const int flTimelineDelete = 2131689998;
			
			public const int flTimelineEdit = 2131689997;
			
			public const int flTimelinePin = 2131689995;
			
			public const int flToolbar = 2131689823;
			
			public const int flTreatment = 2131690008;
			
			public const int flTreatmentNote = 2131689860;
			
			public const int flTuesday = 2131689844;
			
			public const int flVersion = 2131689777;
			
			public const int flWednesday = 2131689846;
			
			public const int forever = 2131689614;
			
			public const int fullName = 2131689956;
			
			public const int ghost_view = 2131689480;
			
			public const int ghost_view_holder = 2131689481;
			
			public const int grayLine = 2131689999;
			
			public const int group_divider = 2131689887;
			
			public const int home = 2131689494;
			
			public const int homeAsUp = 2131689588;
			
			public const int icon = 2131689871;
			
			public const int icon_group = 2131690033;
			
			public const int icon_only = 2131689618;
			
			public const int ifRoom = 2131689605;
			
			public const int image = 2131689868;
			
			public const int index_list = 2131690013;
			
			public const int info = 2131690029;
			
			public const int italic = 2131689615;
			
			public const int item_touch_helper_previous_elevation = 2131689499;
			
			public const int ivDelete = 2131689821;
			
			public const int ivEventEdited = 2131690001;
			
			public const int ivEventStar = 2131690002;
			
			public const int ivEventStarWhite = 2131690004;
			
			public const int ivFriday = 2131689851;
			
			public const int ivIcon = 2131689953;
			
			public const int ivLogo = 2131689694;
			
			public const int ivMan = 2131689793;
			
			public const int ivMonday = 2131689843;
			
			public const int ivPatientAvatar = 2131689697;
			
			public const int ivPhoto = 2131689970;
			
			public const int ivSaturday = 2131689853;
			
			public const int ivSelected = 2131690010;
			
			public const int ivStar = 2131689996;
			
			public const int ivSunday = 2131689855;
			
			public const int ivThursday = 2131689849;
			
			public const int ivTimelineDetail = 2131689991;
			
			public const int ivTimelineIcon = 2131689987;
			
			public const int ivTimelinePhoto = 2131689992;
			
			public const int ivTuesday = 2131689845;
			
			public const int ivWednesday = 2131689847;
			
			public const int ivwAddressIcon = 2131689731;
			
			public const int ivwAntecedentsIcon = 2131689743;
			
			public const int ivwAvatar = 2131689825;
			
			public const int ivwBirthdateIcon = 2131689727;
			
			public const int ivwCabinetsIcon = 2131689724;
			
			public const int ivwCheck = 2131689957;
			
			public const int ivwDiseaseHistoryIcon = 2131689741;
			
			public const int ivwDisplayPicture = 2131689668;
			
			public const int ivwFirstnameIcon = 2131689726;
			
			public const int ivwIcon = 2131689628;
			
			public const int ivwIllustration = 2131689760;
			
			public const int ivwPhoneIcon = 2131689736;
			
			public const int ivwPhoto = 2131689642;
			
			public const int ivwQRCodeImage = 2131689671;
			
			public const int ivwSeePatientAvatar = 2131689765;
			
			public const int ivwSeePatientIcon = 2131689977;
			
			public const int labeled = 2131689556;
			
			public const int largeLabel = 2131689937;
			
			public const int latestEvent = 2131689969;
			
			public const int lay_down = 2131689625;
			
			public const int lcConstante = 2131689655;
			
			public const int left = 2131689563;
			
			public const int lib_header_view = 2131689546;
			
			public const int light = 2131689622;
			
			public const int line1 = 2131689533;
			
			public const int line3 = 2131689534;
			
			public const int listMode = 2131689585;
			
			public const int list_item = 2131689870;
			
			public const int llBottom = 2131689788;
			
			public const int llCabinetsContainer = 2131689723;
			
			public const int llCustomDates = 2131689682;
			
			public const int llFabCreateContainer = 2131689753;
			
			public const int llFabImportContainer = 2131689750;
			
			public const int llFooter = 2131689637;
			
			public const int llManBottomBar = 2131689792;
			
			public const int llRememberUser = 2131689712;
			
			public const int llSection = 2131690003;
			
			public const int llSeePatientItem = 2131689976;
			
			public const int llSendToDoc = 2131689673;
			
			public const int llTimelineContent = 2131689985;
			
			public const int llTimelineIconContainer = 2131689986;
			
			public const int llTreatmentPeriod = 2131689859;
			
			public const int main_collapsing = 2131689763;
			
			public const int masked = 2131690058;
			
			public const int media_actions = 2131690023;
			
			public const int message = 2131689914;
			
			public const int middle = 2131689596;
			
			public const int mini = 2131689570;
			
			public const int msv_search = 2131689646;
			
			public const int mtrl_child_content_container = 2131689472;
			
			public const int mtrl_internal_children_alpha_tag = 2131689473;
			
			public const int multiply = 2131689578;
			
			public const int navigation_header_container = 2131689942;
			
			public const int never = 2131689606;
			
			public const int none = 2131689567;
			
			public const int normal = 2131689571;
			
			public const int notification_background = 2131690031;
			
			public const int notification_main_column = 2131690026;
			
			public const int notification_main_column_container = 2131690025;
			
			public const int off = 2131690056;
			
			public const int on = 2131690055;
			
			public const int outline = 2131689584;
			
			public const int parallax = 2131689568;
			
			public const int parentPanel = 2131689874;
			
			public const int parent_matrix = 2131689482;
			
			public const int patientDeleteButton = 2131689967;
			
			public const int patientEditButton = 2131689966;
			
			public const int patientsPager = 2131689748;
			
			public const int patientsTabs = 2131689747;
			
			public const int pbLoading = 2131689652;
			
			public const int pbSyncLoader = 2131689665;
			
			public const int pbTimelineLoading = 2131689990;
			
			public const int pin = 2131689569;
			
			public const int progress_circular = 2131689495;
			
			public const int progress_horizontal = 2131689496;
			
			public const int pull_out = 2131689626;
			
			public const int qrCodeScannerFragment = 2131689759;
			
			public const int radio = 2131689893;
			
			public const int right = 2131689564;
			
			public const int right_icon = 2131690030;
			
			public const int right_side = 2131690027;
			
			public const int rlTimelineIcon = 2131690000;
			
			public const int rvCabinets = 2131689766;
			
			public const int rvCharts = 2131689654;
			
			public const int rvConstante = 2131689767;
			
			public const int rvDataSource = 2131689703;
			
			public const int rvElements = 2131689635;
			
			public const int rvEnums = 2131689787;
			
			public const int rvErrorLogs = 2131689666;
			
			public const int rvPatient = 2131689648;
			
			public const int rvPatients = 2131689948;
			
			public const int rvPhotoPicker = 2131689757;
			
			public const int rvReport = 2131689762;
			
			public const int rvSelectSoinType = 2131689769;
			
			public const int rvSequences = 2131689770;
			
			public const int rvState = 2131689791;
			
			public const int rvSuiviPlaies = 2131689645;
			
			public const int rvTimeline = 2131689690;
			
			public const int rvTreatments = 2131689862;
			
			public const int save_non_transition_alpha = 2131689483;
			
			public const int save_overlay_view = 2131689484;
			
			public const int screen = 2131689579;
			
			public const int scroll = 2131689550;
			
			public const int scrollIndicatorDown = 2131689880;
			
			public const int scrollIndicatorUp = 2131689876;
			
			public const int scrollView = 2131689877;
			
			public const int scrollable = 2131689575;
			
			public const int searchTextView = 2131690038;
			
			public const int search_badge = 2131689903;
			
			public const int search_bar = 2131689902;
			
			public const int search_button = 2131689904;
			
			public const int search_close_btn = 2131689909;
			
			public const int search_edit_frame = 2131689905;
			
			public const int search_go_btn = 2131689911;
			
			public const int search_layout = 2131690035;
			
			public const int search_mag_icon = 2131689906;
			
			public const int search_plate = 2131689907;
			
			public const int search_src_text = 2131689908;
			
			public const int search_top_bar = 2131690037;
			
			public const int search_voice_btn = 2131689912;
			
			public const int select_dialog_listview = 2131689913;
			
			public const int selected = 2131689557;
			
			public const int setCabinets = 2131689725;
			
			public const int shortcut = 2131689889;
			
			public const int showCustom = 2131689589;
			
			public const int showHome = 2131689590;
			
			public const int showTitle = 2131689591;
			
			public const int signatureView = 2131689786;
			
			public const int signature_canvas = 2131690044;
			
			public const int signature_line = 2131690046;
			
			public const int signature_prompt = 2131690047;
			
			public const int smallLabel = 2131689936;
			
			public const int snackbar_action = 2131689474;
			
			public const int snackbar_text = 2131689475;
			
			public const int snap = 2131689551;
			
			public const int snapMargins = 2131689552;
			
			public const int spacer = 2131689873;
			
			public const int split_action_bar = 2131689497;
			
			public const int src_atop = 2131689580;
			
			public const int src_in = 2131689581;
			
			public const int src_over = 2131689582;
			
			public const int standard = 2131689619;
			
			public const int start = 2131689565;
			
			public const int status_bar_latest_event_content = 2131690022;
			
			public const int sticky_index = 2131690015;
			
			public const int sticky_index_container = 2131689647;
			
			public const int sticky_index_wrapper = 2131690014;
			
			public const int sticky_row_index = 2131690016;
			
			public const int stretch = 2131689573;
			
			public const int submenuarrow = 2131689890;
			
			public const int submit_area = 2131689910;
			
			public const int suggestion_icon = 2131690050;
			
			public const int suggestion_list = 2131690042;
			
			public const int suggestion_text = 2131690049;
			
			public const int svForm = 2131689702;
			
			public const int swState = 2131689983;
			
			public const int swipeContainer = 2131689829;
			
			public const int tabMode = 2131689586;
			
			public const int tag_accessibility_actions = 2131689535;
			
			public const int tag_accessibility_clickable_spans = 2131689536;
			
			public const int tag_accessibility_heading = 2131689537;
			
			public const int tag_accessibility_pane_title = 2131689538;
			
			public const int tag_screen_reader_focusable = 2131689539;
			
			public const int tag_transition_group = 2131689540;
			
			public const int tag_unhandled_key_event_manager = 2131689541;
			
			public const int tag_unhandled_key_listeners = 2131689542;
			
			public const int text = 2131689543;
			
			public const int text2 = 2131689544;
			
			public const int textSpacerNoButtons = 2131689879;
			
			public const int textSpacerNoTitle = 2131689878;
			
			public const int textStart = 2131689572;
			
			public const int text_input_password_toggle = 2131689947;
			
			public const int textinput_counter = 2131689476;
			
			public const int textinput_error = 2131689477;
			
			public const int textinput_helper_text = 2131689478;
			
			public const int time = 2131689624;
			
			public const int title = 2131689545;
			
			public const int titleDividerNoCustom = 2131689886;
			
			public const int title_template = 2131689884;
			
			public const int toolbar = 2131689627;
			
			public const int top = 2131689566;
			
			public const int topPanel = 2131689883;
			
			public const int touch_outside = 2131689940;
			
			public const int tpTime = 2131689658;
			
			public const int transition_current_scene = 2131689485;
			
			public const int transition_layout_save = 2131689486;
			
			public const int transition_position = 2131689487;
			
			public const int transition_scene_layoutid_cache = 2131689488;
			
			public const int transition_transform = 2131689489;
			
			public const int transparent_view = 2131690036;
			
			public const int treatmentDeleteButton = 2131690007;
			
			public const int treatmentSeeButton = 2131690006;
			
			public const int tvAllDays = 2131689841;
			
			public const int tvCreate = 2131689754;
			
			public const int tvDate = 2131689960;
			
			public const int tvDetail = 2131689973;
			
			public const int tvExportDateInfo = 2131689675;
			
			public const int tvHomeInfos = 2131689695;
			
			public const int tvImport = 2131689751;
			
			public const int tvInfCountTitle = 2131689707;
			
			public const int tvInfoBottom = 2131689686;
			
			public const int tvInfoTop = 2131689685;
			
			public const int tvLocationBack = 2131689817;
			
			public const int tvLocationBackSelected = 2131689818;
			
			public const int tvLocationFront = 2131689814;
			
			public const int tvLocationFrontSelected = 2131689815;
			
			public const int tvLogDate = 2131689963;
			
			public const int tvLogMessage = 2131689964;
			
			public const int tvOldDate = 2131689656;
			
			public const int tvPatientName = 2131689698;
			
			public const int tvPictureComments = 2131689669;
			
			public const int tvRow = 2131689981;
			
			public const int tvScanQrCodeExplanation = 2131689758;
			
			public const int tvSection = 2131689971;
			
			public const int tvSignatureExplanation = 2131689785;
			
			public const int tvStateText = 2131689982;
			
			public const int tvSubtitle = 2131690009;
			
			public const int tvSync = 2131689780;
			
			public const int tvText = 2131689954;
			
			public const int tvTime = 2131689959;
			
			public const int tvTimelineDescription = 2131689994;
			
			public const int tvTimelineNote = 2131689993;
			
			public const int tvTimelineSection = 2131690005;
			
			public const int tvTimelineSubtitle = 2131689989;
			
			public const int tvTimelineTitle = 2131689988;
			
			public const int tvTitle = 2131689972;
			
			public const int tvTreatmentDays = 2131689858;
			
			public const int tvTreatmentDosage = 2131689857;
			
			public const int tvTreatmentName = 2131689856;
			
			public const int tvTreatmentNote = 2131689861;
			
			public const int tvValue = 2131689958;
			
			public const int tvVersion = 2131689778;
			
			public const int tvVersionNumber = 2131689779;
			
			public const int tvwAge = 2131689827;
			
			public const int tvwCity = 2131689828;
			
			public const int tvwDisplayedText = 2131689822;
			
			public const int tvwElementName = 2131689949;
			
			public const int tvwExplanation = 2131689670;
			
			public const int tvwLogDate = 2131689659;
			
			public const int tvwLogDevice = 2131689660;
			
			public const int tvwLogId = 2131689661;
			
			public const int tvwLogMessage = 2131689663;
			
			public const int tvwLogPatient = 2131689662;
			
			public const int tvwLogStackTrace = 2131689664;
			
			public const int tvwName = 2131689826;
			
			public const int tvwPreviousValue = 2131689630;
			
			public const int tvwPreviousValueDate = 2131689631;
			
			public const int tvwPreviousValueTitle = 2131689629;
			
			public const int tvwRecap = 2131689638;
			
			public const int tvwRow = 2131689980;
			
			public const int tvwSeePatientDetails = 2131689979;
			
			public const int tvwSeePatientMainText = 2131689978;
			
			public const int tvwSeePatientSection = 2131689975;
			
			public const int @unchecked = 2131690054;
			
			public const int uniform = 2131689593;
			
			public const int unlabeled = 2131689558;
			
			public const int up = 2131689498;
			
			public const int useLogo = 2131689592;
			
			public const int vEmptyPlaceHolder = 2131689650;
			
			public const int vEmptySearchPlaceHolder = 2131689651;
			
			public const int vEvening = 2131689839;
			
			public const int vEveningSelected = 2131689840;
			
			public const int vLocationBack = 2131689816;
			
			public const int vLocationFront = 2131689813;
			
			public const int vLocationLeft = 2131689812;
			
			public const int vLocationRight = 2131689819;
			
			public const int vManAbdomen = 2131689800;
			
			public const int vManAvantBrasDroit = 2131689796;
			
			public const int vManAvantBrasGauche = 2131689810;
			
			public const int vManBrasDroit = 2131689795;
			
			public const int vManBrasGauche = 2131689809;
			
			public const int vManCuisseDroite = 2131689802;
			
			public const int vManCuisseGauche = 2131689803;
			
			public const int vManEpauleDroite = 2131689794;
			
			public const int vManEpauleGauche = 2131689808;
			
			public const int vManHanche = 2131689801;
			
			public const int vManHead = 2131689798;
			
			public const int vManJambeDroite = 2131689804;
			
			public const int vManJambeGauche = 2131689805;
			
			public const int vManMainDroite = 2131689797;
			
			public const int vManMainGauche = 2131689811;
			
			public const int vManPiedDroit = 2131689806;
			
			public const int vManPiedGauche = 2131689807;
			
			public const int vManTorse = 2131689799;
			
			public const int vMorning = 2131689835;
			
			public const int vMorningSelected = 2131689836;
			
			public const int vNoon = 2131689837;
			
			public const int vNoonSelected = 2131689838;
			
			public const int vScrollHider = 2131689691;
			
			public const int vSeparator = 2131689789;
			
			public const int view_offset_helper = 2131689479;
			
			public const int visible = 2131690057;
			
			public const int welcomeExplanation = 2131690051;
			
			public const int wide = 2131689620;
			
			public const int withText = 2131689607;
			
			public const int wrap_content = 2131689594;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {}
		}
		
		public partial class Integer {
			
			public const int abc_config_activityDefaultDur = 2131558411;
			
			public const int abc_config_activityShortDur = 2131558412;
			
			public const int app_bar_elevation_anim_duration = 2131558402;
			
			public const int bottom_sheet_slide_duration = 2131558403;
			
			public const int cancel_button_image_alpha = 2131558400;
			
			public const int config_tooltipAnimTime = 2131558413;
			
			public const int design_snackbar_text_max_lines = 2131558401;
			
			public const int design_tab_indicator_anim_duration_ms = 2131558404;
			
			public const int google_play_services_version = 2131558415;
			
			public const int hide_password_duration = 2131558405;
			
			public const int mtrl_btn_anim_delay_ms = 2131558406;
			
			public const int mtrl_btn_anim_duration_ms = 2131558407;
			
			public const int mtrl_chip_anim_duration = 2131558408;
			
			public const int mtrl_tab_indicator_anim_duration_ms = 2131558409;
			
			public const int progressbar_height_int = 2131558416;
			
			public const int show_password_duration = 2131558410;
			
			public const int status_bar_notification_info_maxnum = 2131558414;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {}
		}
		
		public partial class Interpolator {
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131165184;
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131165185;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131165186;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131165187;
			
			public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131165188;
			
			public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131165189;
			
			public const int fast_out_slow_in = 2131165190;
			
			public const int mtrl_fast_out_linear_in = 2131165191;
			
			public const int mtrl_fast_out_slow_in = 2131165192;
			
			public const int mtrl_linear = 2131165193;
			
			public const int mtrl_linear_out_slow_in = 2131165194;
			
			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {}
		}
	}
}
#pragma warning restore 1591
