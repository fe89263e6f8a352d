#pragma warning disable 1591

namespace PrideRio.Droid {
	
	
	/// <summary>Aapt generated file which contains all the resource ids</summary>
	/// <summary>IMPORTANT: AUTOMATIC GENERATED FILE. DO NOT MODIFY</summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		public partial class Id {
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			// Google Play Services version 2131230720
			public const int google_play_services_version = 2131230720;
			
			// aapt resource value: 2131230721
			public const int abc_config_activityDefaultDur = 2131230721;
			
			// aapt resource value: 2131230722
			public const int abc_config_activityShortDur = 2131230722;
			
			// aapt resource value: 2131230723
			public const int cancel_button_image_alpha = 2131230723;
			
			// aapt resource value: 2131230724
			public const int config_tooltipAnimTime = 2131230724;
			
			// aapt resource value: 2131230725
			public const int design_snackbar_text_max_lines = 2131230725;
			
			// aapt resource value: 2131230726
			public const int app_bar_elevation_anim_duration = 2131230726;
			
			// aapt resource value: 2131230727
			public const int bottom_sheet_slide_duration = 2131230727;
			
			// aapt resource value: 2131230728
			public const int hide_password_duration = 2131230728;
			
			// aapt resource value: 2131230729
			public const int show_password_duration = 2131230729;
			
			// aapt resource value: 2131230730
			public const int status_bar_notification_info_maxnum = 2131230730;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 2130903040
			public const int abc_action_bar_title_item = 2130903040;
			
			// aapt resource value: 2130903041
			public const int abc_action_bar_up_container = 2130903041;
			
			// aapt resource value: 2130903042
			public const int abc_action_menu_item_layout = 2130903042;
			
			// aapt resource value: 2130903043
			public const int abc_action_menu_layout = 2130903043;
			
			// aapt resource value: 2130903044
			public const int abc_action_mode_bar = 2130903044;
			
			// aapt resource value: 2130903045
			public const int abc_action_mode_close_item_material = 2130903045;
			
			// aapt resource value: 2130903046
			public const int abc_activity_chooser_view = 2130903046;
			
			// aapt resource value: 2130903047
			public const int abc_activity_chooser_view_list_item = 2130903047;
			
			// aapt resource value: 2130903048
			public const int abc_alert_dialog_button_bar_material = 2130903048;
			
			// aapt resource value: 2130903049
			public const int abc_alert_dialog_material = 2130903049;
			
			// aapt resource value: 2130903050
			public const int abc_alert_dialog_title_material = 2130903050;
			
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
			public const int abc_popup_menu_header_item_layout = 2130903057;
			
			// aapt resource value: 2130903058
			public const int abc_popup_menu_item_layout = 2130903058;
			
			// aapt resource value: 2130903059
			public const int abc_screen_content_include = 2130903059;
			
			// aapt resource value: 2130903060
			public const int abc_screen_simple = 2130903060;
			
			// aapt resource value: 2130903061
			public const int abc_screen_simple_overlay_action_mode = 2130903061;
			
			// aapt resource value: 2130903062
			public const int abc_screen_toolbar = 2130903062;
			
			// aapt resource value: 2130903063
			public const int abc_search_dropdown_item_icons_2line = 2130903063;
			
			// aapt resource value: 2130903064
			public const int abc_search_view = 2130903064;
			
			// aapt resource value: 2130903065
			public const int abc_select_dialog_material = 2130903065;
			
			// aapt resource value: 2130903066
			public const int AboutScreen = 2130903066;
			
			// aapt resource value: 2130903067
			public const int AccessRulesLayout = 2130903067;
			
			// aapt resource value: 2130903068
			public const int AccountSetupLayout = 2130903068;
			
			// aapt resource value: 2130903069
			public const int AccountSetupTabScreen = 2130903069;
			
			// aapt resource value: 2130903070
			public const int activity_webview = 2130903070;
			
			// aapt resource value: 2130903071
			public const int AddAddOnsLayout = 2130903071;
			
			// aapt resource value: 2130903072
			public const int AddAppointmentScreen = 2130903072;
			
			// aapt resource value: 2130903073
			public const int AddIntakeFormLayout = 2130903073;
			
			// aapt resource value: 2130903074
			public const int AddIrregularScheduleLayout = 2130903074;
			
			// aapt resource value: 2130903075
			public const int AdditionalTaxTemplate = 2130903075;
			
			// aapt resource value: 2130903076
			public const int AddLocationLayout = 2130903076;
			
			// aapt resource value: 2130903077
			public const int AddNewCustomerScreen = 2130903077;
			
			// aapt resource value: 2130903078
			public const int AddNewScheduleLayout = 2130903078;
			
			// aapt resource value: 2130903079
			public const int AddonAppointmentElement = 2130903079;
			
			// aapt resource value: 2130903080
			public const int AddonAppointmentListLayout = 2130903080;
			
			// aapt resource value: 2130903081
			public const int AddOnsLayout = 2130903081;
			
			// aapt resource value: 2130903082
			public const int AddOnsListElement = 2130903082;
			
			// aapt resource value: 2130903083
			public const int AddOnsListLayout = 2130903083;
			
			// aapt resource value: 2130903084
			public const int AddPaymentLayout = 2130903084;
			
			// aapt resource value: 2130903085
			public const int AddPostalCodeLayout = 2130903085;
			
			// aapt resource value: 2130903086
			public const int AddRegularScheduleLayout = 2130903086;
			
			// aapt resource value: 2130903087
			public const int AddResourceLayout = 2130903087;
			
			// aapt resource value: 2130903088
			public const int AddTaxLayout = 2130903088;
			
			// aapt resource value: 2130903089
			public const int AdvanceBookingOptionLayout = 2130903089;
			
			// aapt resource value: 2130903090
			public const int AlertReportListItem = 2130903090;
			
			// aapt resource value: 2130903091
			public const int AppointmentDetailsScreen = 2130903091;
			
			// aapt resource value: 2130903092
			public const int AppointmentInsertDialog = 2130903092;
			
			// aapt resource value: 2130903093
			public const int AppointmentListHeaderLayout = 2130903093;
			
			// aapt resource value: 2130903094
			public const int AppointmentReportsLayout = 2130903094;
			
			// aapt resource value: 2130903095
			public const int AppointmentReportsListElement = 2130903095;
			
			// aapt resource value: 2130903096
			public const int AppointmentStatusListElement = 2130903096;
			
			// aapt resource value: 2130903097
			public const int ArrivalStatusListLayout = 2130903097;
			
			// aapt resource value: 2130903098
			public const int BackButtonTemplate = 2130903098;
			
			// aapt resource value: 2130903099
			public const int BackLayout = 2130903099;
			
			// aapt resource value: 2130903100
			public const int BlockDateLayout = 2130903100;
			
			// aapt resource value: 2130903101
			public const int BlockDateTimeLayout = 2130903101;
			
			// aapt resource value: 2130903102
			public const int BlockDateTimeStaffLayout = 2130903102;
			
			// aapt resource value: 2130903103
			public const int BlockStaffDateTimeListElement = 2130903103;
			
			// aapt resource value: 2130903104
			public const int BlockStaffLayout = 2130903104;
			
			// aapt resource value: 2130903105
			public const int BlockStaffListElement = 2130903105;
			
			// aapt resource value: 2130903106
			public const int BlockTimeLayout = 2130903106;
			
			// aapt resource value: 2130903107
			public const int BookingElement = 2130903107;
			
			// aapt resource value: 2130903108
			public const int BookingPolicyLayout = 2130903108;
			
			// aapt resource value: 2130903109
			public const int BookingRestrictionLayout = 2130903109;
			
			// aapt resource value: 2130903110
			public const int BookingScreen = 2130903110;
			
			// aapt resource value: 2130903111
			public const int BusinessHoursLayout = 2130903111;
			
			// aapt resource value: 2130903112
			public const int BusinessProfileLayout = 2130903112;
			
			// aapt resource value: 2130903113
			public const int CalendarViewLayout = 2130903113;
			
			// aapt resource value: 2130903114
			public const int ChangeBackgroundLayout = 2130903114;
			
			// aapt resource value: 2130903115
			public const int CheckBoxLayout = 2130903115;
			
			// aapt resource value: 2130903116
			public const int CityElement = 2130903116;
			
			// aapt resource value: 2130903117
			public const int ColorPickerLayout = 2130903117;
			
			// aapt resource value: 2130903118
			public const int ContactListLayout = 2130903118;
			
			// aapt resource value: 2130903119
			public const int CountryElement = 2130903119;
			
			// aapt resource value: 2130903120
			public const int CreditChargeListElement = 2130903120;
			
			// aapt resource value: 2130903121
			public const int crop_image_activity = 2130903121;
			
			// aapt resource value: 2130903122
			public const int crop_image_view = 2130903122;
			
			// aapt resource value: 2130903123
			public const int CurrencyListLayout = 2130903123;
			
			// aapt resource value: 2130903124
			public const int CustomCheckBoxLayout = 2130903124;
			
			// aapt resource value: 2130903125
			public const int CustomDateDialog = 2130903125;
			
			// aapt resource value: 2130903126
			public const int CustomDialog = 2130903126;
			
			// aapt resource value: 2130903127
			public const int CustomDialogCancelAppointment = 2130903127;
			
			// aapt resource value: 2130903128
			public const int CustomDialogForAddAppointmentTaxDiscountLayout = 2130903128;
			
			// aapt resource value: 2130903129
			public const int CustomDialogForAddPaymentNote = 2130903129;
			
			// aapt resource value: 2130903130
			public const int CustomDialogForAddText = 2130903130;
			
			// aapt resource value: 2130903131
			public const int CustomDialogForCustomerNote = 2130903131;
			
			// aapt resource value: 2130903132
			public const int CustomDialogForReviewRequest = 2130903132;
			
			// aapt resource value: 2130903133
			public const int CustomDialogForShowMessage = 2130903133;
			
			// aapt resource value: 2130903134
			public const int CustomDialogForShowUpdateMessage = 2130903134;
			
			// aapt resource value: 2130903135
			public const int CustomDialogReviewReply = 2130903135;
			
			// aapt resource value: 2130903136
			public const int CustomDialogWithEditText = 2130903136;
			
			// aapt resource value: 2130903137
			public const int CustomEditTextLayout = 2130903137;
			
			// aapt resource value: 2130903138
			public const int CustomerAppointmentListElement = 2130903138;
			
			// aapt resource value: 2130903139
			public const int CustomerAppointmentsLayout = 2130903139;
			
			// aapt resource value: 2130903140
			public const int CustomerDetailScreen = 2130903140;
			
			// aapt resource value: 2130903141
			public const int CustomerGiftCertificateElement = 2130903141;
			
			// aapt resource value: 2130903142
			public const int CustomerGiftCertificateLayout = 2130903142;
			
			// aapt resource value: 2130903143
			public const int CustomerInfoLayout = 2130903143;
			
			// aapt resource value: 2130903144
			public const int CustomerJourneyLayout = 2130903144;
			
			// aapt resource value: 2130903145
			public const int CustomerJourneyListElement = 2130903145;
			
			// aapt resource value: 2130903146
			public const int CustomerNoteLayout = 2130903146;
			
			// aapt resource value: 2130903147
			public const int CustomerNoteListElement = 2130903147;
			
			// aapt resource value: 2130903148
			public const int CustomerPaymentLayout = 2130903148;
			
			// aapt resource value: 2130903149
			public const int CustomerPaymentListElement = 2130903149;
			
			// aapt resource value: 2130903150
			public const int CustomerReportsListElement = 2130903150;
			
			// aapt resource value: 2130903151
			public const int CustomerRestrictionsLayout = 2130903151;
			
			// aapt resource value: 2130903152
			public const int CustomerReviewLayout = 2130903152;
			
			// aapt resource value: 2130903153
			public const int CustomerReviewListElement = 2130903153;
			
			// aapt resource value: 2130903154
			public const int CustomerSearchElement = 2130903154;
			
			// aapt resource value: 2130903155
			public const int CustomFormScreen = 2130903155;
			
			// aapt resource value: 2130903156
			public const int CustomGiftCertificateLayout = 2130903156;
			
			// aapt resource value: 2130903157
			public const int CustomLoginOptionLayout = 2130903157;
			
			// aapt resource value: 2130903158
			public const int CustomNumberTextViewLayout = 2130903158;
			
			// aapt resource value: 2130903159
			public const int CustomPaymentModeTitleLayout = 2130903159;
			
			// aapt resource value: 2130903160
			public const int CustomScheduleRepeatLayout = 2130903160;
			
			// aapt resource value: 2130903161
			public const int CustomSearchLayout = 2130903161;
			
			// aapt resource value: 2130903162
			public const int CustomSelectAllLayout = 2130903162;
			
			// aapt resource value: 2130903163
			public const int CustomTagLayout = 2130903163;
			
			// aapt resource value: 2130903164
			public const int CustomTextViewArrowLayout = 2130903164;
			
			// aapt resource value: 2130903165
			public const int CustomTextViewLayout = 2130903165;
			
			// aapt resource value: 2130903166
			public const int CustomTimeIntervalLayout = 2130903166;
			
			// aapt resource value: 2130903167
			public const int CustomTitleLayout = 2130903167;
			
			// aapt resource value: 2130903168
			public const int CustomWeekViewCalendar = 2130903168;
			
			// aapt resource value: 2130903169
			public const int DateGridElementLayout = 2130903169;
			
			// aapt resource value: 2130903170
			public const int DependancyServiceLayout = 2130903170;
			
			// aapt resource value: 2130903171
			public const int design_bottom_navigation_item = 2130903171;
			
			// aapt resource value: 2130903172
			public const int design_bottom_sheet_dialog = 2130903172;
			
			// aapt resource value: 2130903173
			public const int design_layout_snackbar = 2130903173;
			
			// aapt resource value: 2130903174
			public const int design_layout_snackbar_include = 2130903174;
			
			// aapt resource value: 2130903175
			public const int design_layout_tab_icon = 2130903175;
			
			// aapt resource value: 2130903176
			public const int design_layout_tab_text = 2130903176;
			
			// aapt resource value: 2130903177
			public const int design_menu_item_action_area = 2130903177;
			
			// aapt resource value: 2130903178
			public const int design_navigation_item = 2130903178;
			
			// aapt resource value: 2130903179
			public const int design_navigation_item_header = 2130903179;
			
			// aapt resource value: 2130903180
			public const int design_navigation_item_separator = 2130903180;
			
			// aapt resource value: 2130903181
			public const int design_navigation_item_subheader = 2130903181;
			
			// aapt resource value: 2130903182
			public const int design_navigation_menu = 2130903182;
			
			// aapt resource value: 2130903183
			public const int design_navigation_menu_item = 2130903183;
			
			// aapt resource value: 2130903184
			public const int design_text_input_password_icon = 2130903184;
			
			// aapt resource value: 2130903185
			public const int DialogForAccountSetup = 2130903185;
			
			// aapt resource value: 2130903186
			public const int DialogInternetConnection = 2130903186;
			
			// aapt resource value: 2130903187
			public const int DiscountCodePreviewLayout = 2130903187;
			
			// aapt resource value: 2130903188
			public const int DiscountLayout = 2130903188;
			
			// aapt resource value: 2130903189
			public const int DiscountListElement = 2130903189;
			
			// aapt resource value: 2130903190
			public const int DiscountListLayout = 2130903190;
			
			// aapt resource value: 2130903191
			public const int DynamicServiceLayout = 2130903191;
			
			// aapt resource value: 2130903192
			public const int DynamicStaffLayout = 2130903192;
			
			// aapt resource value: 2130903193
			public const int EditStaffLoginDetailsLayout = 2130903193;
			
			// aapt resource value: 2130903194
			public const int EmptyAppointmentLayout = 2130903194;
			
			// aapt resource value: 2130903195
			public const int FeedBackScreen = 2130903195;
			
			// aapt resource value: 2130903196
			public const int FilterListElement = 2130903196;
			
			// aapt resource value: 2130903197
			public const int GiftCertificateHistoryListElement = 2130903197;
			
			// aapt resource value: 2130903198
			public const int GiftCertificateHistoryListLayout = 2130903198;
			
			// aapt resource value: 2130903199
			public const int GiftCertificateLayout = 2130903199;
			
			// aapt resource value: 2130903200
			public const int GiftCertificateListElement = 2130903200;
			
			// aapt resource value: 2130903201
			public const int GiftCertificateListLayout = 2130903201;
			
			// aapt resource value: 2130903202
			public const int GiftCertificatePreviewLayout = 2130903202;
			
			// aapt resource value: 2130903203
			public const int GoogleBlockTimeSectionHeader = 2130903203;
			
			// aapt resource value: 2130903204
			public const int GoogleCalendarBlockTimeLayout = 2130903204;
			
			// aapt resource value: 2130903205
			public const int GoogleCalendarBlockTimeListElement = 2130903205;
			
			// aapt resource value: 2130903206
			public const int GoogleCalendarBlockTimeListHeader = 2130903206;
			
			// aapt resource value: 2130903207
			public const int GroupAppointmentHeaderLayout = 2130903207;
			
			// aapt resource value: 2130903208
			public const int GroupAppointmentListElement = 2130903208;
			
			// aapt resource value: 2130903209
			public const int GroupAppointmentScreen = 2130903209;
			
			// aapt resource value: 2130903210
			public const int HeaderLayout = 2130903210;
			
			// aapt resource value: 2130903211
			public const int HomeScreen = 2130903211;
			
			// aapt resource value: 2130903212
			public const int IrregularDynamicTimeLayout = 2130903212;
			
			// aapt resource value: 2130903213
			public const int IrregularScheduleListElement = 2130903213;
			
			// aapt resource value: 2130903214
			public const int IrregularScheduleListHeader = 2130903214;
			
			// aapt resource value: 2130903215
			public const int LeadAndCancellationLayout = 2130903215;
			
			// aapt resource value: 2130903216
			public const int ListFilterLayout = 2130903216;
			
			// aapt resource value: 2130903217
			public const int ListViewEmptyView = 2130903217;
			
			// aapt resource value: 2130903218
			public const int Loading_CustomLayout = 2130903218;
			
			// aapt resource value: 2130903219
			public const int LocalizationLayout = 2130903219;
			
			// aapt resource value: 2130903220
			public const int LocalNotificationLayout = 2130903220;
			
			// aapt resource value: 2130903221
			public const int LocalNotificationListItem = 2130903221;
			
			// aapt resource value: 2130903222
			public const int LocationListElement = 2130903222;
			
			// aapt resource value: 2130903223
			public const int LocationListLayout = 2130903223;
			
			// aapt resource value: 2130903224
			public const int LogInScreen = 2130903224;
			
			// aapt resource value: 2130903225
			public const int Main = 2130903225;
			
			// aapt resource value: 2130903226
			public const int MarketingLayout = 2130903226;
			
			// aapt resource value: 2130903227
			public const int MonthViewAppointmentListLayout = 2130903227;
			
			// aapt resource value: 2130903228
			public const int MonthViewLayout = 2130903228;
			
			// aapt resource value: 2130903229
			public const int MonthViewListElement = 2130903229;
			
			// aapt resource value: 2130903230
			public const int New_CustomDialog = 2130903230;
			
			// aapt resource value: 2130903231
			public const int NoInternetConnectionDialog = 2130903231;
			
			// aapt resource value: 2130903232
			public const int notification_action = 2130903232;
			
			// aapt resource value: 2130903233
			public const int notification_action_tombstone = 2130903233;
			
			// aapt resource value: 2130903234
			public const int notification_media_action = 2130903234;
			
			// aapt resource value: 2130903235
			public const int notification_media_cancel_action = 2130903235;
			
			// aapt resource value: 2130903236
			public const int notification_template_big_media = 2130903236;
			
			// aapt resource value: 2130903237
			public const int notification_template_big_media_custom = 2130903237;
			
			// aapt resource value: 2130903238
			public const int notification_template_big_media_narrow = 2130903238;
			
			// aapt resource value: 2130903239
			public const int notification_template_big_media_narrow_custom = 2130903239;
			
			// aapt resource value: 2130903240
			public const int notification_template_custom_big = 2130903240;
			
			// aapt resource value: 2130903241
			public const int notification_template_icon_group = 2130903241;
			
			// aapt resource value: 2130903242
			public const int notification_template_lines_media = 2130903242;
			
			// aapt resource value: 2130903243
			public const int notification_template_media = 2130903243;
			
			// aapt resource value: 2130903244
			public const int notification_template_media_custom = 2130903244;
			
			// aapt resource value: 2130903245
			public const int notification_template_part_chronometer = 2130903245;
			
			// aapt resource value: 2130903246
			public const int notification_template_part_time = 2130903246;
			
			// aapt resource value: 2130903247
			public const int NotificationCustomLayout = 2130903247;
			
			// aapt resource value: 2130903248
			public const int NotificationElement = 2130903248;
			
			// aapt resource value: 2130903249
			public const int NotificationListLayout = 2130903249;
			
			// aapt resource value: 2130903250
			public const int NotificationSettingsLayout = 2130903250;
			
			// aapt resource value: 2130903251
			public const int OrderListItem = 2130903251;
			
			// aapt resource value: 2130903252
			public const int OrderListLayout = 2130903252;
			
			// aapt resource value: 2130903253
			public const int PaymentDetailLayout = 2130903253;
			
			// aapt resource value: 2130903254
			public const int PaymentHistoryList = 2130903254;
			
			// aapt resource value: 2130903255
			public const int PaymentHistoryListItem = 2130903255;
			
			// aapt resource value: 2130903256
			public const int PaymentRulesLayout = 2130903256;
			
			// aapt resource value: 2130903257
			public const int PostalCodeListElement = 2130903257;
			
			// aapt resource value: 2130903258
			public const int PostalCodeListLayout = 2130903258;
			
			// aapt resource value: 2130903259
			public const int PostalCodeMultipleSelectionElement = 2130903259;
			
			// aapt resource value: 2130903260
			public const int PostalCodeMultipleSelectionLayout = 2130903260;
			
			// aapt resource value: 2130903261
			public const int ProfessionListLayout = 2130903261;
			
			// aapt resource value: 2130903262
			public const int RecurringLayout = 2130903262;
			
			// aapt resource value: 2130903263
			public const int RecurringListElement = 2130903263;
			
			// aapt resource value: 2130903264
			public const int RegistrationScreen = 2130903264;
			
			// aapt resource value: 2130903265
			public const int RegularScheduleDynamicLayout = 2130903265;
			
			// aapt resource value: 2130903266
			public const int RemoteNotification_ListItem = 2130903266;
			
			// aapt resource value: 2130903267
			public const int RemoteNotificationLayout = 2130903267;
			
			// aapt resource value: 2130903268
			public const int ReportsFilterLayout = 2130903268;
			
			// aapt resource value: 2130903269
			public const int ReportsLayout = 2130903269;
			
			// aapt resource value: 2130903270
			public const int ReportsStickyHeaderLayout = 2130903270;
			
			// aapt resource value: 2130903271
			public const int RescheduleAppointmentScreen = 2130903271;
			
			// aapt resource value: 2130903272
			public const int ResourceListElement = 2130903272;
			
			// aapt resource value: 2130903273
			public const int ResourceListLayout = 2130903273;
			
			// aapt resource value: 2130903274
			public const int ReviewElement = 2130903274;
			
			// aapt resource value: 2130903275
			public const int ReviewScreen = 2130903275;
			
			// aapt resource value: 2130903276
			public const int RowListView = 2130903276;
			
			// aapt resource value: 2130903277
			public const int SalesReportsListElement = 2130903277;
			
			// aapt resource value: 2130903278
			public const int SampleLayout = 2130903278;
			
			// aapt resource value: 2130903279
			public const int ScheduleGridElement = 2130903279;
			
			// aapt resource value: 2130903280
			public const int ScheduleLayout = 2130903280;
			
			// aapt resource value: 2130903281
			public const int ScheduleListElement = 2130903281;
			
			// aapt resource value: 2130903282
			public const int ScheduleListLayout = 2130903282;
			
			// aapt resource value: 2130903283
			public const int SearchBlockDateElements = 2130903283;
			
			// aapt resource value: 2130903284
			public const int SearchBlockDateHeaderLayout = 2130903284;
			
			// aapt resource value: 2130903285
			public const int SearchBlockDateLayout = 2130903285;
			
			// aapt resource value: 2130903286
			public const int SearchBlockDateTimeElement = 2130903286;
			
			// aapt resource value: 2130903287
			public const int SearchBlockDateTimeLayout = 2130903287;
			
			// aapt resource value: 2130903288
			public const int SearchCustomerLayout = 2130903288;
			
			// aapt resource value: 2130903289
			public const int select_dialog_item_material = 2130903289;
			
			// aapt resource value: 2130903290
			public const int select_dialog_multichoice_material = 2130903290;
			
			// aapt resource value: 2130903291
			public const int select_dialog_singlechoice_material = 2130903291;
			
			// aapt resource value: 2130903292
			public const int SelectCityElement = 2130903292;
			
			// aapt resource value: 2130903293
			public const int SelectCityScreen = 2130903293;
			
			// aapt resource value: 2130903294
			public const int SelectCountryElement = 2130903294;
			
			// aapt resource value: 2130903295
			public const int SelectCountryScreen = 2130903295;
			
			// aapt resource value: 2130903296
			public const int SelectCustomerElement = 2130903296;
			
			// aapt resource value: 2130903297
			public const int SelectCustomerScreen = 2130903297;
			
			// aapt resource value: 2130903298
			public const int SelectLanguageLayout = 2130903298;
			
			// aapt resource value: 2130903299
			public const int SelectServiceElement = 2130903299;
			
			// aapt resource value: 2130903300
			public const int SelectServiceScreen = 2130903300;
			
			// aapt resource value: 2130903301
			public const int SelectStaffElement = 2130903301;
			
			// aapt resource value: 2130903302
			public const int SelectStaffScreen = 2130903302;
			
			// aapt resource value: 2130903303
			public const int SelectStateElement = 2130903303;
			
			// aapt resource value: 2130903304
			public const int SelectStateScreen = 2130903304;
			
			// aapt resource value: 2130903305
			public const int SelectTimeElement = 2130903305;
			
			// aapt resource value: 2130903306
			public const int SelectTimezoneElement = 2130903306;
			
			// aapt resource value: 2130903307
			public const int SelectTimeZoneScreen = 2130903307;
			
			// aapt resource value: 2130903308
			public const int ServiceCategoryElement = 2130903308;
			
			// aapt resource value: 2130903309
			public const int ServiceCategoryLayout = 2130903309;
			
			// aapt resource value: 2130903310
			public const int ServiceCategoryList = 2130903310;
			
			// aapt resource value: 2130903311
			public const int ServiceDetailLayout = 2130903311;
			
			// aapt resource value: 2130903312
			public const int ServiceDetailListElement = 2130903312;
			
			// aapt resource value: 2130903313
			public const int ServiceDetailListLayout = 2130903313;
			
			// aapt resource value: 2130903314
			public const int ServiceLayout = 2130903314;
			
			// aapt resource value: 2130903315
			public const int ServiceStaffItemCustomLayout = 2130903315;
			
			// aapt resource value: 2130903316
			public const int SettingElement = 2130903316;
			
			// aapt resource value: 2130903317
			public const int SettingsLayout = 2130903317;
			
			// aapt resource value: 2130903318
			public const int SimpleSpinnerItem = 2130903318;
			
			// aapt resource value: 2130903319
			public const int SmsReportListElement = 2130903319;
			
			// aapt resource value: 2130903320
			public const int SpinnerElementLayout = 2130903320;
			
			// aapt resource value: 2130903321
			public const int SpinnerListElement = 2130903321;
			
			// aapt resource value: 2130903322
			public const int SplashScreen = 2130903322;
			
			// aapt resource value: 2130903323
			public const int StaffDetailLayout = 2130903323;
			
			// aapt resource value: 2130903324
			public const int StaffDetailListElement = 2130903324;
			
			// aapt resource value: 2130903325
			public const int StaffDetailListLayout = 2130903325;
			
			// aapt resource value: 2130903326
			public const int StaffIrregularScheduleLayout = 2130903326;
			
			// aapt resource value: 2130903327
			public const int StaffIrregularScheduleListElement = 2130903327;
			
			// aapt resource value: 2130903328
			public const int StaffLayout = 2130903328;
			
			// aapt resource value: 2130903329
			public const int StaffLoginLayout = 2130903329;
			
			// aapt resource value: 2130903330
			public const int StaffRegularScheduleChildElement = 2130903330;
			
			// aapt resource value: 2130903331
			public const int StaffRegularScheduleHeaderElement = 2130903331;
			
			// aapt resource value: 2130903332
			public const int StaffRegularScheduleLayout = 2130903332;
			
			// aapt resource value: 2130903333
			public const int StateElement = 2130903333;
			
			// aapt resource value: 2130903334
			public const int Status_element_layout = 2130903334;
			
			// aapt resource value: 2130903335
			public const int support_simple_spinner_dropdown_item = 2130903335;
			
			// aapt resource value: 2130903336
			public const int TabbedScreenForBlockDateTime = 2130903336;
			
			// aapt resource value: 2130903337
			public const int TaxesListLayout = 2130903337;
			
			// aapt resource value: 2130903338
			public const int TaxListElement = 2130903338;
			
			// aapt resource value: 2130903339
			public const int TaxListItemLayout = 2130903339;
			
			// aapt resource value: 2130903340
			public const int TimeElement = 2130903340;
			
			// aapt resource value: 2130903341
			public const int TimezoneElement = 2130903341;
			
			// aapt resource value: 2130903342
			public const int tooltip = 2130903342;
			
			// aapt resource value: 2130903343
			public const int WebViewLayout = 2130903343;
			
			// aapt resource value: 2130903344
			public const int WeekViewListHeader = 2130903344;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			// aapt resource value: 2131623936
			public const int crop_image_menu = 2131623936;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
	}
}
#pragma warning restore 1591
