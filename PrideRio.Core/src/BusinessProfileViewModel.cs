/*
 * Holds the state for editing a business profile: the profile itself, the chosen profession, the
 * list of professions to pick from, and the replies of the last update or logo upload.
 * GetProfessions fills the Profession list for selection. UpdateBusinessProfile checks city, phone
 * and profession in that order and stops at the first one missing. When all three are present, it
 * copies the selected profession's Id onto the profile and replaces Result with
 * BusinessSettingService's reply.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System.Collections.Generic;

namespace PrideRio.Core
{
    public class BusinessProfileViewModel
    {
        public BusinessProfileViewModel()
        {
            Result = new ResultHelper<BusinessProfile>();
        }
        public BusinessProfile BusinessProfile
        {
            get;
            set;
        }
        public Profession SelectedProfession
        {
            get;
            set;
        }
        public ResultHelper<BusinessProfile> Result
        {
            get;
            set;
        }
        public ResultHelper<object> ObjectResult
        {
            get;
            set;
        }
        public List<Profession> Profession
        {
            get;
            set;
        }

        public void UplaodBusinessLogo(byte[] image)
        {
            try
            {
                // ObjectResult is not set in the constructor, so it stays null until the first
                // upload.
                ObjectResult = BusinessSettingService.UploadBusinessLogo(image);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        public void UpdateBusinessProfile()
        {
            // Clearing the message first keeps an earlier validation message from showing after a
            // later call succeeds or fails differently.
            Result.Message = string.Empty;
            try
            {
                // BusinessProfile and its Address must be set before this call, because a null in
                // either one throws here.
                if(BusinessProfile.Address.City == null)
                {
                    Result.Message = "Select City.";
                    return;
                }
                if(string.IsNullOrEmpty(BusinessProfile.BusinessPhone))
                {
                    Result.Message = "Enter Phone No.";
                    return;
                }
                if(SelectedProfession == null)
                {
                    Result.Message = "Select Profession.";
                    return;
                }
                // The profile carries only the profession's Id, so the Id has to be copied before
                // the profile is sent.
                BusinessProfile.ProfessionId = SelectedProfession.Id;
                Result = BusinessSettingService.UpdateProfile(BusinessProfile);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public void GetProfessions()
        {
            try
            {
                Profession = ProfessionService.GetProfessions();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
