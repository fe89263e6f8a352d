#pragma warning disable 1591

namespace PrideRio.Droid {
	
	
	/// <summary>
	/// Class providing access to application resources.
	/// </summary>
	public partial class Resource {
		
		public partial class String {
			
			// aapt resource value: 0x7f07004a
			public const int ApplicationName = 2131165258;
			
			// aapt resource value: 0x7f070049
			public const int Hello = 2131165257;
			
			// aapt resource value: 0x7f07009d
			public const int Next = 2131165341;
			
			// aapt resource value: 0x7f070051
			public const int Select_Profession = 2131165265;
			
			// aapt resource value: 0x7f07001a
			public const int abc_action_bar_home_description = 2131165210;
			
			// aapt resource value: 0x7f07001b
			public const int abc_action_bar_up_description = 2131165211;
			
			// aapt resource value: 0x7f07001c
			public const int abc_action_menu_overflow_description = 2131165212;
			
			// aapt resource value: 0x7f07001d
			public const int abc_action_mode_done = 2131165213;
			
			// aapt resource value: 0x7f07001e
			public const int abc_activity_chooser_view_see_all = 2131165214;
			
			// aapt resource value: 0x7f07001f
			public const int abc_activitychooserview_choose_application = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int abc_capital_off = 2131165216;
			
			// aapt resource value: 0x7f070021
			public const int abc_capital_on = 2131165217;
			
			// aapt resource value: 0x7f07002c
			public const int abc_font_family_body_1_material = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public const int abc_font_family_body_2_material = 2131165229;
			
			// aapt resource value: 0x7f07002e
			public const int abc_font_family_button_material = 2131165230;
			
			// aapt resource value: 0x7f07002f
			public const int abc_font_family_caption_material = 2131165231;
			
			// aapt resource value: 0x7f070030
			public const int abc_font_family_display_1_material = 2131165232;
			
			// aapt resource value: 0x7f070031
			public const int abc_font_family_display_2_material = 2131165233;
			
			// aapt resource value: 0x7f070032
			public const int abc_font_family_display_3_material = 2131165234;
			
			// aapt resource value: 0x7f070033
			public const int abc_font_family_display_4_material = 2131165235;
			
			// aapt resource value: 0x7f070034
			public const int abc_font_family_headline_material = 2131165236;
			
			// aapt resource value: 0x7f070035
			public const int abc_font_family_menu_material = 2131165237;
			
			// aapt resource value: 0x7f070036
			public const int abc_font_family_subhead_material = 2131165238;
			
			// aapt resource value: 0x7f070037
			public const int abc_font_family_title_material = 2131165239;
			
			// aapt resource value: 0x7f070022
			public const int abc_search_hint = 2131165218;
			
			// aapt resource value: 0x7f070023
			public const int abc_searchview_description_clear = 2131165219;
			
			// aapt resource value: 0x7f070024
			public const int abc_searchview_description_query = 2131165220;
			
			// aapt resource value: 0x7f070025
			public const int abc_searchview_description_search = 2131165221;
			
			// aapt resource value: 0x7f070026
			public const int abc_searchview_description_submit = 2131165222;
			
			// aapt resource value: 0x7f070027
			public const int abc_searchview_description_voice = 2131165223;
			
			// aapt resource value: 0x7f070028
			public const int abc_shareactionprovider_share_with = 2131165224;
			
			// aapt resource value: 0x7f070029
			public const int abc_shareactionprovider_share_with_application = 2131165225;
			
			// aapt resource value: 0x7f07002a
			public const int abc_toolbar_collapse_description = 2131165226;
			
			// aapt resource value: 0x7f070096
			public const int add_appoint = 2131165334;
			
			// aapt resource value: 0x7f07005d
			public const int add_appointment = 2131165277;
			
			// aapt resource value: 0x7f07015c
			public const int add_new_appointment = 2131165532;
			
			// aapt resource value: 0x7f07015d
			public const int add_new_appointment_short = 2131165533;
			
			// aapt resource value: 0x7f070083
			public const int add_note = 2131165315;
			
			// aapt resource value: 0x7f07008a
			public const int add_payment = 2131165322;
			
			// aapt resource value: 0x7f070084
			public const int addons = 2131165316;
			
			// aapt resource value: 0x7f070068
			public const int address = 2131165288;
			
			// aapt resource value: 0x7f07004e
			public const int app_id = 2131165262;
			
			// aapt resource value: 0x7f070050
			public const int app_name = 2131165264;
			
			// aapt resource value: 0x7f070038
			public const int appbar_scrolling_view_behavior = 2131165240;
			
			// aapt resource value: 0x7f070089
			public const int appointmant_date = 2131165321;
			
			// aapt resource value: 0x7f07008e
			public const int appointment_day = 2131165326;
			
			// aapt resource value: 0x7f07007e
			public const int appointment_time = 2131165310;
			
			// aapt resource value: 0x7f070087
			public const int approve = 2131165319;
			
			// aapt resource value: 0x7f070088
			public const int booking_status = 2131165320;
			
			// aapt resource value: 0x7f070039
			public const int bottom_sheet_behavior = 2131165241;
			
			// aapt resource value: 0x7f07004b
			public const int calendar = 2131165259;
			
			// aapt resource value: 0x7f070059
			public const int cancel = 2131165273;
			
			// aapt resource value: 0x7f07003a
			public const int character_counter_pattern = 2131165242;
			
			// aapt resource value: 0x7f07006a
			public const int city = 2131165290;
			
			// aapt resource value: 0x7f070009
			public const int common_google_play_services_enable_button = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public const int common_google_play_services_enable_text = 2131165194;
			
			// aapt resource value: 0x7f07000b
			public const int common_google_play_services_enable_title = 2131165195;
			
			// aapt resource value: 0x7f07000c
			public const int common_google_play_services_install_button = 2131165196;
			
			// aapt resource value: 0x7f07000d
			public const int common_google_play_services_install_text = 2131165197;
			
			// aapt resource value: 0x7f07000e
			public const int common_google_play_services_install_title = 2131165198;
			
			// aapt resource value: 0x7f07000f
			public const int common_google_play_services_notification_ticker = 2131165199;
			
			// aapt resource value: 0x7f070008
			public const int common_google_play_services_unknown_issue = 2131165192;
			
			// aapt resource value: 0x7f070010
			public const int common_google_play_services_unsupported_text = 2131165200;
			
			// aapt resource value: 0x7f070011
			public const int common_google_play_services_update_button = 2131165201;
			
			// aapt resource value: 0x7f070012
			public const int common_google_play_services_update_text = 2131165202;
			
			// aapt resource value: 0x7f070013
			public const int common_google_play_services_update_title = 2131165203;
			
			// aapt resource value: 0x7f070014
			public const int common_google_play_services_updating_text = 2131165204;
			
			// aapt resource value: 0x7f070015
			public const int common_google_play_services_wear_update_text = 2131165205;
			
			// aapt resource value: 0x7f070016
			public const int common_open_on_phone = 2131165206;
			
			// aapt resource value: 0x7f070017
			public const int common_signin_button_text = 2131165207;
			
			// aapt resource value: 0x7f070018
			public const int common_signin_button_text_long = 2131165208;
			
			// aapt resource value: 0x7f07007b
			public const int cost = 2131165307;
			
			// aapt resource value: 0x7f070069
			public const int country = 2131165289;
			
			// aapt resource value: 0x7f070058
			public const int create_account = 2131165272;
			
			// aapt resource value: 0x7f070041
			public const int crop_image_activity_title = 2131165249;
			
			// aapt resource value: 0x7f070042
			public const int crop_image_menu_crop = 2131165250;
			
			// aapt resource value: 0x7f070043
			public const int crop_image_menu_flip = 2131165251;
			
			// aapt resource value: 0x7f070044
			public const int crop_image_menu_flip_horizontally = 2131165252;
			
			// aapt resource value: 0x7f070045
			public const int crop_image_menu_flip_vertically = 2131165253;
			
			// aapt resource value: 0x7f070046
			public const int crop_image_menu_rotate_left = 2131165254;
			
			// aapt resource value: 0x7f070047
			public const int crop_image_menu_rotate_right = 2131165255;
			
			// aapt resource value: 0x7f070081
			public const int custom_info = 2131165313;
			
			// aapt resource value: 0x7f070079
			public const int customer_email = 2131165305;
			
			// aapt resource value: 0x7f070077
			public const int customer_name = 2131165303;
			
			// aapt resource value: 0x7f070078
			public const int customer_phone_no = 2131165304;
			
			// aapt resource value: 0x7f070002
			public const int default_web_client_id = 2131165186;
			
			// aapt resource value: 0x7f07009c
			public const int done = 2131165340;
			
			// aapt resource value: 0x7f070085
			public const int edit = 2131165317;
			
			// aapt resource value: 0x7f070053
			public const int email = 2131165267;
			
			// aapt resource value: 0x7f070070
			public const int enter_address = 2131165296;
			
			// aapt resource value: 0x7f070072
			public const int enter_city = 2131165298;
			
			// aapt resource value: 0x7f070071
			public const int enter_country = 2131165297;
			
			// aapt resource value: 0x7f07006f
			public const int enter_email = 2131165295;
			
			// aapt resource value: 0x7f07006d
			public const int enter_first_name = 2131165293;
			
			// aapt resource value: 0x7f07006e
			public const int enter_last_name = 2131165294;
			
			// aapt resource value: 0x7f070075
			public const int enter_phone_no = 2131165301;
			
			// aapt resource value: 0x7f070073
			public const int enter_state = 2131165299;
			
			// aapt resource value: 0x7f070074
			public const int enter_timezone = 2131165300;
			
			// aapt resource value: 0x7f07008c
			public const int existing_customer = 2131165324;
			
			// aapt resource value: 0x7f07004f
			public const int fcm_sender_id = 2131165263;
			
			// aapt resource value: 0x7f070003
			public const int firebase_database_url = 2131165187;
			
			// aapt resource value: 0x7f070065
			public const int first_name = 2131165285;
			
			// aapt resource value: 0x7f07005c
			public const int forgot_password = 2131165276;
			
			// aapt resource value: 0x7f070094
			public const int fri = 2131165332;
			
			// aapt resource value: 0x7f070000
			public const int gcm_defaultSenderId = 2131165184;
			
			// aapt resource value: 0x7f070007
			public const int gcm_fallback_notification_channel_label = 2131165191;
			
			// aapt resource value: 0x7f070004
			public const int google_api_key = 2131165188;
			
			// aapt resource value: 0x7f070001
			public const int google_app_id = 2131165185;
			
			// aapt resource value: 0x7f070005
			public const int google_crash_reporting_api_key = 2131165189;
			
			// aapt resource value: 0x7f070006
			public const int google_storage_bucket = 2131165190;
			
			// aapt resource value: 0x7f0700f9
			public const int icomoon_about = 2131165433;
			
			// aapt resource value: 0x7f070154
			public const int icomoon_activity = 2131165524;
			
			// aapt resource value: 0x7f070159
			public const int icomoon_angle_down = 2131165529;
			
			// aapt resource value: 0x7f07010e
			public const int icomoon_apartment = 2131165454;
			
			// aapt resource value: 0x7f070111
			public const int icomoon_bag_dollar = 2131165457;
			
			// aapt resource value: 0x7f07013f
			public const int icomoon_barcode = 2131165503;
			
			// aapt resource value: 0x7f070143
			public const int icomoon_block = 2131165507;
			
			// aapt resource value: 0x7f070135
			public const int icomoon_calendar_31 = 2131165493;
			
			// aapt resource value: 0x7f0700fd
			public const int icomoon_calendar_empty = 2131165437;
			
			// aapt resource value: 0x7f07010a
			public const int icomoon_calendar_full = 2131165450;
			
			// aapt resource value: 0x7f07014d
			public const int icomoon_calendar_text = 2131165517;
			
			// aapt resource value: 0x7f070152
			public const int icomoon_camera = 2131165522;
			
			// aapt resource value: 0x7f070157
			public const int icomoon_car = 2131165527;
			
			// aapt resource value: 0x7f070116
			public const int icomoon_cart_add = 2131165462;
			
			// aapt resource value: 0x7f07011a
			public const int icomoon_check = 2131165466;
			
			// aapt resource value: 0x7f07011b
			public const int icomoon_check_circle = 2131165467;
			
			// aapt resource value: 0x7f0700fb
			public const int icomoon_circle = 2131165435;
			
			// aapt resource value: 0x7f07015b
			public const int icomoon_circle_left = 2131165531;
			
			// aapt resource value: 0x7f07015a
			public const int icomoon_circle_right = 2131165530;
			
			// aapt resource value: 0x7f07010b
			public const int icomoon_clipboard_check = 2131165451;
			
			// aapt resource value: 0x7f0700fe
			public const int icomoon_clock = 2131165438;
			
			// aapt resource value: 0x7f07014b
			public const int icomoon_cog = 2131165515;
			
			// aapt resource value: 0x7f07014c
			public const int icomoon_coin_dollar = 2131165516;
			
			// aapt resource value: 0x7f070130
			public const int icomoon_copy = 2131165488;
			
			// aapt resource value: 0x7f070127
			public const int icomoon_credit_card = 2131165479;
			
			// aapt resource value: 0x7f070123
			public const int icomoon_cross = 2131165475;
			
			// aapt resource value: 0x7f07013b
			public const int icomoon_cross_circle = 2131165499;
			
			// aapt resource value: 0x7f07011e
			public const int icomoon_delete = 2131165470;
			
			// aapt resource value: 0x7f070117
			public const int icomoon_document = 2131165463;
			
			// aapt resource value: 0x7f070107
			public const int icomoon_earth = 2131165447;
			
			// aapt resource value: 0x7f07011c
			public const int icomoon_edit = 2131165468;
			
			// aapt resource value: 0x7f070151
			public const int icomoon_education = 2131165521;
			
			// aapt resource value: 0x7f070150
			public const int icomoon_events = 2131165520;
			
			// aapt resource value: 0x7f070147
			public const int icomoon_eye = 2131165511;
			
			// aapt resource value: 0x7f070148
			public const int icomoon_eye_crossed = 2131165512;
			
			// aapt resource value: 0x7f070141
			public const int icomoon_fail = 2131165505;
			
			// aapt resource value: 0x7f070134
			public const int icomoon_filled_filter = 2131165492;
			
			// aapt resource value: 0x7f070133
			public const int icomoon_filter = 2131165491;
			
			// aapt resource value: 0x7f070136
			public const int icomoon_gift = 2131165494;
			
			// aapt resource value: 0x7f07010f
			public const int icomoon_groupwork = 2131165455;
			
			// aapt resource value: 0x7f070158
			public const int icomoon_guitar = 2131165528;
			
			// aapt resource value: 0x7f07014e
			public const int icomoon_haircut = 2131165518;
			
			// aapt resource value: 0x7f07014f
			public const int icomoon_health = 2131165519;
			
			// aapt resource value: 0x7f070156
			public const int icomoon_heart_pulse = 2131165526;
			
			// aapt resource value: 0x7f070105
			public const int icomoon_home = 2131165445;
			
			// aapt resource value: 0x7f070106
			public const int icomoon_home4 = 2131165446;
			
			// aapt resource value: 0x7f070137
			public const int icomoon_info = 2131165495;
			
			// aapt resource value: 0x7f070120
			public const int icomoon_invite = 2131165472;
			
			// aapt resource value: 0x7f07012b
			public const int icomoon_key = 2131165483;
			
			// aapt resource value: 0x7f070102
			public const int icomoon_left_angle = 2131165442;
			
			// aapt resource value: 0x7f070131
			public const int icomoon_left_circle = 2131165489;
			
			// aapt resource value: 0x7f070139
			public const int icomoon_link = 2131165497;
			
			// aapt resource value: 0x7f07013d
			public const int icomoon_location = 2131165501;
			
			// aapt resource value: 0x7f070121
			public const int icomoon_lock = 2131165473;
			
			// aapt resource value: 0x7f0700f7
			public const int icomoon_logout = 2131165431;
			
			// aapt resource value: 0x7f070103
			public const int icomoon_mail = 2131165443;
			
			// aapt resource value: 0x7f070144
			public const int icomoon_mailbox_empty = 2131165508;
			
			// aapt resource value: 0x7f070119
			public const int icomoon_map = 2131165465;
			
			// aapt resource value: 0x7f0700f6
			public const int icomoon_menu = 2131165430;
			
			// aapt resource value: 0x7f070104
			public const int icomoon_mobile = 2131165444;
			
			// aapt resource value: 0x7f070155
			public const int icomoon_network = 2131165525;
			
			// aapt resource value: 0x7f070118
			public const int icomoon_palette = 2131165464;
			
			// aapt resource value: 0x7f070115
			public const int icomoon_papers = 2131165461;
			
			// aapt resource value: 0x7f07011d
			public const int icomoon_pencil = 2131165469;
			
			// aapt resource value: 0x7f070153
			public const int icomoon_pet = 2131165523;
			
			// aapt resource value: 0x7f070109
			public const int icomoon_phone_plus = 2131165449;
			
			// aapt resource value: 0x7f070112
			public const int icomoon_prohibited = 2131165458;
			
			// aapt resource value: 0x7f070100
			public const int icomoon_question = 2131165440;
			
			// aapt resource value: 0x7f070129
			public const int icomoon_question_circle = 2131165481;
			
			// aapt resource value: 0x7f07013a
			public const int icomoon_refresh = 2131165498;
			
			// aapt resource value: 0x7f07014a
			public const int icomoon_refund = 2131165514;
			
			// aapt resource value: 0x7f070140
			public const int icomoon_report = 2131165504;
			
			// aapt resource value: 0x7f07012a
			public const int icomoon_right_angle = 2131165482;
			
			// aapt resource value: 0x7f070132
			public const int icomoon_right_circle = 2131165490;
			
			// aapt resource value: 0x7f07012c
			public const int icomoon_save = 2131165484;
			
			// aapt resource value: 0x7f07013c
			public const int icomoon_scissors = 2131165500;
			
			// aapt resource value: 0x7f07010d
			public const int icomoon_screen = 2131165453;
			
			// aapt resource value: 0x7f070110
			public const int icomoon_selftimer = 2131165456;
			
			// aapt resource value: 0x7f070114
			public const int icomoon_smartphone_notification = 2131165460;
			
			// aapt resource value: 0x7f070101
			public const int icomoon_smile = 2131165441;
			
			// aapt resource value: 0x7f070125
			public const int icomoon_smile_annoyed = 2131165477;
			
			// aapt resource value: 0x7f070124
			public const int icomoon_smile_happy = 2131165476;
			
			// aapt resource value: 0x7f070126
			public const int icomoon_smile_super_happy = 2131165478;
			
			// aapt resource value: 0x7f070138
			public const int icomoon_star = 2131165496;
			
			// aapt resource value: 0x7f070145
			public const int icomoon_star_full = 2131165509;
			
			// aapt resource value: 0x7f070142
			public const int icomoon_success = 2131165506;
			
			// aapt resource value: 0x7f07010c
			public const int icomoon_sync_icon = 2131165452;
			
			// aapt resource value: 0x7f07013e
			public const int icomoon_tag = 2131165502;
			
			// aapt resource value: 0x7f070128
			public const int icomoon_telephone = 2131165480;
			
			// aapt resource value: 0x7f070146
			public const int icomoon_text_align_justify = 2131165510;
			
			// aapt resource value: 0x7f070113
			public const int icomoon_ticket = 2131165459;
			
			// aapt resource value: 0x7f0700fc
			public const int icomoon_tie = 2131165436;
			
			// aapt resource value: 0x7f07012f
			public const int icomoon_toggle_off = 2131165487;
			
			// aapt resource value: 0x7f07012e
			public const int icomoon_toggle_on = 2131165486;
			
			// aapt resource value: 0x7f070122
			public const int icomoon_unlock = 2131165474;
			
			// aapt resource value: 0x7f0700ff
			public const int icomoon_user = 2131165439;
			
			// aapt resource value: 0x7f07012d
			public const int icomoon_users = 2131165485;
			
			// aapt resource value: 0x7f07011f
			public const int icomoon_verify = 2131165471;
			
			// aapt resource value: 0x7f070149
			public const int icomoon_warning = 2131165513;
			
			// aapt resource value: 0x7f070108
			public const int icomoon_zipcode = 2131165448;
			
			// aapt resource value: 0x7f0700b0
			public const int icon_add = 2131165360;
			
			// aapt resource value: 0x7f0700c6
			public const int icon_address = 2131165382;
			
			// aapt resource value: 0x7f0700ac
			public const int icon_angle_down = 2131165356;
			
			// aapt resource value: 0x7f0700a7
			public const int icon_angle_left = 2131165351;
			
			// aapt resource value: 0x7f0700ab
			public const int icon_angle_right = 2131165355;
			
			// aapt resource value: 0x7f0700c5
			public const int icon_arrow_left = 2131165381;
			
			// aapt resource value: 0x7f0700bd
			public const int icon_arrow_right = 2131165373;
			
			// aapt resource value: 0x7f0700e1
			public const int icon_bell = 2131165409;
			
			// aapt resource value: 0x7f0700d7
			public const int icon_block = 2131165399;
			
			// aapt resource value: 0x7f0700f2
			public const int icon_booking = 2131165426;
			
			// aapt resource value: 0x7f0700cc
			public const int icon_bug = 2131165388;
			
			// aapt resource value: 0x7f0700b3
			public const int icon_cal_icon = 2131165363;
			
			// aapt resource value: 0x7f0700aa
			public const int icon_calendar = 2131165354;
			
			// aapt resource value: 0x7f0700d3
			public const int icon_camera = 2131165395;
			
			// aapt resource value: 0x7f07009e
			public const int icon_cancle_circle = 2131165342;
			
			// aapt resource value: 0x7f0700d1
			public const int icon_check = 2131165393;
			
			// aapt resource value: 0x7f0700dc
			public const int icon_check_circle = 2131165404;
			
			// aapt resource value: 0x7f0700ec
			public const int icon_check_circle_o = 2131165420;
			
			// aapt resource value: 0x7f0700e3
			public const int icon_check_square = 2131165411;
			
			// aapt resource value: 0x7f0700a2
			public const int icon_circle = 2131165346;
			
			// aapt resource value: 0x7f0700c8
			public const int icon_circle_left = 2131165384;
			
			// aapt resource value: 0x7f0700a1
			public const int icon_circle_o = 2131165345;
			
			// aapt resource value: 0x7f0700c9
			public const int icon_circle_right = 2131165385;
			
			// aapt resource value: 0x7f0700ad
			public const int icon_clock = 2131165357;
			
			// aapt resource value: 0x7f0700d0
			public const int icon_close = 2131165392;
			
			// aapt resource value: 0x7f0700bf
			public const int icon_close_circle = 2131165375;
			
			// aapt resource value: 0x7f0700f0
			public const int icon_cog = 2131165424;
			
			// aapt resource value: 0x7f0700cb
			public const int icon_comment = 2131165387;
			
			// aapt resource value: 0x7f0700ef
			public const int icon_contact = 2131165423;
			
			// aapt resource value: 0x7f0700b4
			public const int icon_credit_card = 2131165364;
			
			// aapt resource value: 0x7f0700a9
			public const int icon_customers = 2131165353;
			
			// aapt resource value: 0x7f0700d6
			public const int icon_delete = 2131165398;
			
			// aapt resource value: 0x7f0700df
			public const int icon_dot = 2131165407;
			
			// aapt resource value: 0x7f0700a4
			public const int icon_dot_circle = 2131165348;
			
			// aapt resource value: 0x7f0700e7
			public const int icon_dot_menu = 2131165415;
			
			// aapt resource value: 0x7f0700d8
			public const int icon_edit = 2131165400;
			
			// aapt resource value: 0x7f0700e0
			public const int icon_edit_square = 2131165408;
			
			// aapt resource value: 0x7f0700db
			public const int icon_edit_text = 2131165403;
			
			// aapt resource value: 0x7f0700b8
			public const int icon_email = 2131165368;
			
			// aapt resource value: 0x7f0700d9
			public const int icon_eyes = 2131165401;
			
			// aapt resource value: 0x7f0700da
			public const int icon_eyes_slash = 2131165402;
			
			// aapt resource value: 0x7f0700be
			public const int icon_fa_arrow_right = 2131165374;
			
			// aapt resource value: 0x7f0700f5
			public const int icon_feedback = 2131165429;
			
			// aapt resource value: 0x7f0700a5
			public const int icon_file_text = 2131165349;
			
			// aapt resource value: 0x7f0700cf
			public const int icon_filter = 2131165391;
			
			// aapt resource value: 0x7f0700e4
			public const int icon_futbol = 2131165412;
			
			// aapt resource value: 0x7f0700d2
			public const int icon_gift = 2131165394;
			
			// aapt resource value: 0x7f0700a0
			public const int icon_heart = 2131165344;
			
			// aapt resource value: 0x7f0700ce
			public const int icon_image = 2131165390;
			
			// aapt resource value: 0x7f0700c1
			public const int icon_info = 2131165377;
			
			// aapt resource value: 0x7f0700d4
			public const int icon_left_navigation_arrow = 2131165396;
			
			// aapt resource value: 0x7f0700e9
			public const int icon_link = 2131165417;
			
			// aapt resource value: 0x7f0700de
			public const int icon_list = 2131165406;
			
			// aapt resource value: 0x7f0700ba
			public const int icon_loaction = 2131165370;
			
			// aapt resource value: 0x7f0700ea
			public const int icon_lock = 2131165418;
			
			// aapt resource value: 0x7f0700b2
			public const int icon_menu_bars = 2131165362;
			
			// aapt resource value: 0x7f0700e2
			public const int icon_minus = 2131165410;
			
			// aapt resource value: 0x7f0700b9
			public const int icon_mobile = 2131165369;
			
			// aapt resource value: 0x7f0700c3
			public const int icon_notification = 2131165379;
			
			// aapt resource value: 0x7f0700f8
			public const int icon_notify = 2131165432;
			
			// aapt resource value: 0x7f0700c7
			public const int icon_password = 2131165383;
			
			// aapt resource value: 0x7f0700bb
			public const int icon_phone = 2131165371;
			
			// aapt resource value: 0x7f0700f4
			public const int icon_picture = 2131165428;
			
			// aapt resource value: 0x7f0700e5
			public const int icon_plane = 2131165413;
			
			// aapt resource value: 0x7f0700c4
			public const int icon_plus = 2131165380;
			
			// aapt resource value: 0x7f0700fa
			public const int icon_pointer_right = 2131165434;
			
			// aapt resource value: 0x7f0700b1
			public const int icon_question = 2131165361;
			
			// aapt resource value: 0x7f0700b5
			public const int icon_quote_left = 2131165365;
			
			// aapt resource value: 0x7f0700b6
			public const int icon_quote_right = 2131165366;
			
			// aapt resource value: 0x7f0700ae
			public const int icon_refresh = 2131165358;
			
			// aapt resource value: 0x7f0700cd
			public const int icon_reload = 2131165389;
			
			// aapt resource value: 0x7f0700b7
			public const int icon_reply = 2131165367;
			
			// aapt resource value: 0x7f07009f
			public const int icon_reschedule = 2131165343;
			
			// aapt resource value: 0x7f0700f1
			public const int icon_review = 2131165425;
			
			// aapt resource value: 0x7f0700d5
			public const int icon_right_navigation_arrow = 2131165397;
			
			// aapt resource value: 0x7f0700a6
			public const int icon_search = 2131165350;
			
			// aapt resource value: 0x7f0700a8
			public const int icon_service = 2131165352;
			
			// aapt resource value: 0x7f0700dd
			public const int icon_setting = 2131165405;
			
			// aapt resource value: 0x7f0700af
			public const int icon_settings = 2131165359;
			
			// aapt resource value: 0x7f0700bc
			public const int icon_signout = 2131165372;
			
			// aapt resource value: 0x7f0700e8
			public const int icon_smile_o = 2131165416;
			
			// aapt resource value: 0x7f0700e6
			public const int icon_square = 2131165414;
			
			// aapt resource value: 0x7f0700ca
			public const int icon_star = 2131165386;
			
			// aapt resource value: 0x7f0700c0
			public const int icon_status = 2131165376;
			
			// aapt resource value: 0x7f0700c2
			public const int icon_thumbs_up = 2131165378;
			
			// aapt resource value: 0x7f0700eb
			public const int icon_unlock = 2131165419;
			
			// aapt resource value: 0x7f0700a3
			public const int icon_user = 2131165347;
			
			// aapt resource value: 0x7f0700f3
			public const int icon_users = 2131165427;
			
			// aapt resource value: 0x7f070080
			public const int info = 2131165312;
			
			// aapt resource value: 0x7f070066
			public const int last_name = 2131165286;
			
			// aapt resource value: 0x7f070097
			public const int logout = 2131165335;
			
			// aapt resource value: 0x7f070090
			public const int mon = 2131165328;
			
			// aapt resource value: 0x7f0700ed
			public const int my_space_icon = 2131165421;
			
			// aapt resource value: 0x7f07008b
			public const int new_customer = 2131165323;
			
			// aapt resource value: 0x7f0700ee
			public const int new_icon_plus = 2131165422;
			
			// aapt resource value: 0x7f07004c
			public const int next = 2131165260;
			
			// aapt resource value: 0x7f070082
			public const int note = 2131165314;
			
			// aapt resource value: 0x7f070055
			public const int password = 2131165269;
			
			// aapt resource value: 0x7f07003b
			public const int password_toggle_content_description = 2131165243;
			
			// aapt resource value: 0x7f07003c
			public const int path_password_eye = 2131165244;
			
			// aapt resource value: 0x7f07003d
			public const int path_password_eye_mask_strike_through = 2131165245;
			
			// aapt resource value: 0x7f07003e
			public const int path_password_eye_mask_visible = 2131165246;
			
			// aapt resource value: 0x7f07003f
			public const int path_password_strike_through = 2131165247;
			
			// aapt resource value: 0x7f070067
			public const int phone = 2131165287;
			
			// aapt resource value: 0x7f070063
			public const int pick_date = 2131165283;
			
			// aapt resource value: 0x7f070048
			public const int pick_image_intent_chooser_title = 2131165256;
			
			// aapt resource value: 0x7f070064
			public const int pick_time = 2131165284;
			
			// aapt resource value: 0x7f07004d
			public const int previous = 2131165261;
			
			// aapt resource value: 0x7f070098
			public const int quantity = 2131165336;
			
			// aapt resource value: 0x7f07007c
			public const int reschedule = 2131165308;
			
			// aapt resource value: 0x7f070095
			public const int sat = 2131165333;
			
			// aapt resource value: 0x7f070076
			public const int save = 2131165302;
			
			// aapt resource value: 0x7f07002b
			public const int search_menu_title = 2131165227;
			
			// aapt resource value: 0x7f070060
			public const int select_customer = 2131165280;
			
			// aapt resource value: 0x7f070061
			public const int select_date = 2131165281;
			
			// aapt resource value: 0x7f07005e
			public const int select_service = 2131165278;
			
			// aapt resource value: 0x7f07005f
			public const int select_staff = 2131165279;
			
			// aapt resource value: 0x7f070062
			public const int select_time = 2131165282;
			
			// aapt resource value: 0x7f07007a
			public const int service_name = 2131165306;
			
			// aapt resource value: 0x7f070056
			public const int sign_in = 2131165270;
			
			// aapt resource value: 0x7f070057
			public const int sign_up = 2131165271;
			
			// aapt resource value: 0x7f07005b
			public const int signin_here = 2131165275;
			
			// aapt resource value: 0x7f07005a
			public const int signin_signup = 2131165274;
			
			// aapt resource value: 0x7f07007f
			public const int staff = 2131165311;
			
			// aapt resource value: 0x7f07007d
			public const int staff_name = 2131165309;
			
			// aapt resource value: 0x7f07006b
			public const int state = 2131165291;
			
			// aapt resource value: 0x7f070086
			public const int status = 2131165318;
			
			// aapt resource value: 0x7f070040
			public const int status_bar_notification_info_overflow = 2131165248;
			
			// aapt resource value: 0x7f07008f
			public const int sun = 2131165327;
			
			// aapt resource value: 0x7f070093
			public const int thu = 2131165331;
			
			// aapt resource value: 0x7f07006c
			public const int timezone = 2131165292;
			
			// aapt resource value: 0x7f070019
			public const int title_activity_webview = 2131165209;
			
			// aapt resource value: 0x7f070091
			public const int tue = 2131165329;
			
			// aapt resource value: 0x7f07008d
			public const int unknown = 2131165325;
			
			// aapt resource value: 0x7f070054
			public const int user_name = 2131165268;
			
			// aapt resource value: 0x7f070092
			public const int wed = 2131165330;
			
			// aapt resource value: 0x7f070099
			public const int what = 2131165337;
			
			// aapt resource value: 0x7f07009a
			public const int when = 2131165338;
			
			// aapt resource value: 0x7f07009b
			public const int who = 2131165339;
			
			// aapt resource value: 0x7f070052
			public const int your_name = 2131165266;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
