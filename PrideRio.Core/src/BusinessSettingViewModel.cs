/*
 * Builds SettingsInfoList, a flat list of rows (name, label, header category, type name, value)
 * for a settings screen, and passes setting and policy changes on to BusinessSettingService.
 * FillSettings reads a settings object's properties by reflection and makes one row per property.
 * It picks each label from the Level and group name, falling back to the property name. The
 * Create...List methods append fixed rows whose Type is "object" and whose Value is left unset.
 * Every builder appends to the same list and none clears it, so calling a builder twice adds its
 * rows twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRio.Core.Data.Services;
using System.Linq.Expressions;
using PrideRio.Core.Data.Models;
using System.Reflection;

namespace PrideRio.Core
{
    public class BusinessSettingViewModel : BaseViewModel
    {
        public BusinessSettingViewModel()
        {
            // Starting with an empty list lets every builder call Add without a null check.
            SettingsInfoList = new List<SettingsInfo>();
            PolicyResult = new ResultHelper<Policy>();
            Result = new ResultHelper<object>();
        }
        public ResultHelper<Policy> PolicyResult
        {
            get;
            set;
        }
        public ResultHelper<Object> Result
        {
            get;
            set;
        }
        public List<SettingsInfo> SettingsInfoList
        {
            get;
            set;
        }


        /// <summary>
        /// Sends one setting as a key and value pair, and replaces Result with the service's reply.
        /// </summary>
        public void UpdateSetting(string key, object valueType)
        {
            try
            {
                Result = BusinessSettingService.UpdateSetting(key, valueType);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends all three policy texts in one call, and replaces PolicyResult with the reply.
        /// </summary>
        public void UpdateBusinessPolicy(string appointment, string cancellation, string termsAndCondition)
        {
            try
            {
              
                PolicyResult = BusinessSettingService.UpdateBusinessPolicy(appointment, cancellation, termsAndCondition);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Each PropertyInfo must belong to businessSettings' type, or GetValue throws. Level 1
        /// makes "Customer Booking Rules" rows; Levels 2 and 3 label rows by settingName; any other
        /// Level adds nothing.
        /// </summary>
        public void FillSettings(PropertyInfo[] propertyInfos, BusinessSetting businessSettings, string settingName, int Level)
        {

            foreach (PropertyInfo prop in propertyInfos)
            {
                // Level 1 skips the eight properties named below, so they never become rows.
                if (Level == 1)
                {
                    if (prop.Name != "BookingLastViewed" && prop.Name != "CustomerLastViewed" && prop.Name != "ReviewLastViewed" && prop.Name != "IsAccountReady" 
                        && prop.Name != "WizardStep" && prop.Name != "IsStaffSelectionRequired" && prop.Name != "AppointmentAllocationType" && prop.Name != "BookingFlow")
                    {
                        var settingInfo = new SettingsInfo();
                        settingInfo.Name = prop.Name;
                        if(Level==1)
                        {
                            // Every Level 1 row shares this header. Rows from Levels 2 and 3 get
                            // no HeaderCategory here.
                            settingInfo.HeaderCategory = "Customer Booking Rules";
                            if (prop.Name == "AdminTimeSlot")
                            {
                                settingInfo.DisplayName = "Set time interval for Administrator";
                            }
                            else if (prop.Name == "IsCategorySelectionRequired")
                            {
                                settingInfo.DisplayName = "Check this box if you want customers to select categories first on the customer booking interface.";
                            }
                            else if (prop.Name == "NoticePeriodForBooking")
                            {
                                settingInfo.DisplayName = "Minimum advance notice required to book an appointment";
                            }
                            else if (prop.Name == "NoticePeriodForCancellation")
                            {
                                settingInfo.DisplayName = "Minimum notice required for canceling an appointment";
                            }
                            else if (prop.Name == "NoticePeriodForRescheduling")
                            {
                                settingInfo.DisplayName = "Minimum notice required for rescheduling an appointment";
                            }
                            else if (prop.Name == "BufferTimeForBooking")
                            {
                                settingInfo.DisplayName = "Minimum time interval required between appointments";
                            }
                            else if (prop.Name == "AdvanceBookingPeriod")
                            {
                                settingInfo.DisplayName = "How many days in advance can appointments be booked?";
                            }
                            else if (prop.Name == "SignUpFormData")
                            {
                                settingInfo.DisplayName = "What information do you require from the customer at the time of registration?";
                            }
                            else if (prop.Name == "UrlToExecuteAfterBooking")
                            {
                                settingInfo.DisplayName = "Enter URL of page on which you have included Google adwords script";
                            }
                            else if (prop.Name == "RunScript")
                            {
                                settingInfo.DisplayName = "Run script when user is redirected to payment gateway.";
                            }
                            else if (prop.Name == "CalendarImageUrl")
                            {
                                settingInfo.DisplayName = "Set calendar background image";
                            }
                            else if (prop.Name == "SiteUrl")
                            {
                                settingInfo.DisplayName = "URL of calendar on your site";
                            }
                            else if (prop.Name == "ShowReviewerName")
                            {
                                settingInfo.DisplayName = "Check this box if you want to show your customer's name with their reviews";
                            }
                            else if (prop.Name == "IsPromotionEnableForBooking")
                            {
                                settingInfo.DisplayName = "Check this box to allow your customers to promote their appointment on social networks";
                            }

                            else if (prop.Name == "BookingAccess")
                            {
                                settingInfo.DisplayName = "Who can schedule";
                            }
                            else if (prop.Name == "BookingNotification")
                            {
                                settingInfo.DisplayName = "Notification Settings";
                            }
                            else
                            {
                                // A property with no label listed above shows its raw property
                                // name.
                                settingInfo.DisplayName = prop.Name;
                            }
                        }

                        // Type holds the short CLR type name, for example "Boolean" for bool,
                        // "Int32" for int and "Nullable`1" for int?.
                        settingInfo.Type = prop.PropertyType.Name;
                        // The value is read once at this point, so later changes to
                        // businessSettings are not reflected in the row.
                        settingInfo.Value = prop.GetValue(businessSettings);
                        SettingsInfoList.Add(settingInfo);
                    }
                }
                // Levels 2 and 3 have no skip list, so every property passed in becomes a row.
                if (Level == 2 || Level == 3)
                {
                    var settingInfo = new SettingsInfo();
                    settingInfo.Name = prop.Name;
                    if (Level == 2)
                    {
                        // Group names are matched by exact, case-sensitive string. A settingName
                        // that matches no group leaves DisplayName unset for every row.
                        if(settingName == "displaySetting")
                        {
                            if (prop.Name == "IsServiceCostVisible")
                            {
                                settingInfo.DisplayName = "Show service cost";
                            }
                            else if (prop.Name == "IsServiceTimeVisible")
                            {
                                settingInfo.DisplayName = "Show service time";
                            }
                            else if (prop.Name == "IsStaffVisible")
                            {
                                settingInfo.DisplayName = "Make selection of staff mandatory";
                            }
                            else if (prop.Name == "IsUnavailableTimeStrikeOut")
                            {
                                settingInfo.DisplayName = "Strike out unavailable times instead of hiding them.";
                            }
                            else if (prop.Name == "IsBlockTimeStrikeOut")
                            {
                                settingInfo.DisplayName = "Strike out blocked times instead of hiding them.";
                            }
                            else if (prop.Name == "IsMirevioBrandingHidden")
                            {
                                settingInfo.DisplayName = "Hide the Mirevio branding on your customer interface";
                            }
                            else
                            {
                                settingInfo.DisplayName = prop.Name;
                            }
                        }

                        // These property names start with a lowercase letter, so the comparisons
                        // must keep that exact casing.
                        if(settingName == "bookingOption")
                        {
                            if (prop.Name == "isMultipleServiceSelectionEnable")
                            {
                                settingInfo.DisplayName = "Allow your customers to select multiple services?";
                            }
                            else if (prop.Name == "isRecurringBookingForClientEnable")
                            {
                                settingInfo.DisplayName = "Allow customers to book recurring appointments";
                            }
                            else if (prop.Name == "isRecurringBookingForAdminEnable")
                            {
                                settingInfo.DisplayName = "Show recurring option for Admin";
                            }
                            else if (prop.Name == "isQuantityBookingEnable")
                            {
                                settingInfo.DisplayName = "Allow customers to select quantity for their appointment";
                            }
                        else
                        {
                            settingInfo.DisplayName = prop.Name;
                        }
                        }

                        // Only IsMilitaryTime gets a label in this group. Other Localization
                        // properties fall back to neither a label nor their name, so DisplayName
                        // stays unset.
                        if (settingName == "Localization")
                        {
                            if (prop.Name == "IsMilitaryTime")
                            {
                                settingInfo.DisplayName = "24-Hours Time";
                            }
                        }
                    }


                    if (Level == 3)
                    {
                        // The "Sms" and "Email" groups each get their own wording; any name not
                        // matched in a group ends up as the raw property name.
                        if (settingName == "Sms")
                        {
                            if (prop.Name == "isBookingNotificationEnableForAdmin")
                            {
                                settingInfo.DisplayName = "Notification For Admin";
                            }
                            else if (prop.Name == "isBookingNotificationEnableForStaff")
                            {
                                settingInfo.DisplayName = "Notification For Staff";
                            }
                            else if (prop.Name == "isBookingAlertOn")
                            {
                                settingInfo.DisplayName = "Send an SMS alert to your customer";
                            }
                            else if (prop.Name == "hourBeforeAlertIsSent")
                            {
                                settingInfo.DisplayName = "SMS alert send to customer prior to there appointment hours";
                            }
                            else
                            {
                                settingInfo.DisplayName = prop.Name;
                            }
                        }
                        // Email reuses the property names of the Sms group but gives them its own
                        // wording. Admin and staff flags fall back to their raw names.
                        if (settingName == "Email")
                        {
                            if (prop.Name == "isBookingAlertOn")
                            {
                                settingInfo.DisplayName = "Send an Email to your customer";
                            }
                        
                            else if (prop.Name == "hourBeforeAlertIsSent")
                            {
                                settingInfo.DisplayName = "Email send to customer prior to there appointment hours";
                            }
                            else
                            {
                                settingInfo.DisplayName = prop.Name;
                            }
                        }
                    }

                    // Type and Value are filled the same way as for Level 1.
                    settingInfo.Type = prop.PropertyType.Name;
                    settingInfo.Value = prop.GetValue(businessSettings);
                    SettingsInfoList.Add(settingInfo);
                }
            }
        }

        /// <summary>
        /// The three parameters become the rows' Name, while DisplayName stays fixed. Seven rows
        /// are added: five under "Resource Management", then one under "Account" and one under
        /// "Payment Rules".
        /// </summary>
        public void CreateManagementList(string staffDisplayName, string serviceDisplayName , string resourceDisplayName)
        {
            SettingsInfoList.Add(new SettingsInfo { Name = staffDisplayName, HeaderCategory = "Resource Management", DisplayName = "Staff Management", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = serviceDisplayName, HeaderCategory = "Resource Management", DisplayName = "Service Management", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = resourceDisplayName, HeaderCategory = "Resource Management", DisplayName = "Resource Management", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "Postal Code", HeaderCategory = "Resource Management", DisplayName = "Postal Code", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "Business Hours", HeaderCategory = "Resource Management", DisplayName = "Business Hours", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "Your Business", HeaderCategory = "Account", DisplayName = "Your Business", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "Tax", HeaderCategory = "Payment Rules", DisplayName = "Tax", Type = "object" });
        }

        /// <summary>
        /// Adds three marketing rows with an empty HeaderCategory.
        /// </summary>
        public void CreateMarketingList()
        {
            SettingsInfoList.Add(new SettingsInfo { Name = "Gift Certificate", HeaderCategory = "", DisplayName = "Gift Certificate", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "Discount Coupon", HeaderCategory = "", DisplayName = "Discount Coupon", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "Offer", HeaderCategory = "", DisplayName = "Offer", Type = "object" });
        }

        /// <summary>
        /// Adds seven report rows with an empty HeaderCategory, in the order shown.
        /// </summary>
        public void CreateReportsList()
        {
           
            SettingsInfoList.Add(new SettingsInfo { Name = "Appointment Reports", HeaderCategory = "", DisplayName = "Appointment Reports", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "Sales Reports", HeaderCategory = "", DisplayName = "Sales Reports", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "Customer Reports", HeaderCategory = "", DisplayName = "Customer Reports", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "Alert Reports", HeaderCategory = "", DisplayName = "Alert Reports", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "SMS Reports", HeaderCategory = "", DisplayName = "SMS Reports", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "Credit Charge Reports", HeaderCategory = "", DisplayName = "Credit Charge Reports", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "Tips Reports", HeaderCategory = "", DisplayName = "Tips Reports", Type = "object" });
        }

        /// <summary>
        /// Adds two rows under "Customization".
        /// </summary>
        public void CreateCustomizationList()
        {
            SettingsInfoList.Add(new SettingsInfo { Name = "Add-Ons", HeaderCategory = "Customization", DisplayName = "Add-Ons", Type = "object" });
            SettingsInfoList.Add(new SettingsInfo { Name = "Intake-Form", HeaderCategory = "Customization", DisplayName = "Intake-Form", Type = "object" });
        }
    }
}
