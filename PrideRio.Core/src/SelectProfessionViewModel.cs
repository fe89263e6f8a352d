/*
 * Supplies professions for selection. ProfessionService fetches the profession list from the API
 * but reads profession groups from a JSON string held in
 * TalreRia.Core.Helpers.GroupProfessionHelper. SelectProfessionViewModel narrows the fetched list
 * to SelectedProfessionIds whenever any are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalreRia.Core;
using TalreRia.Core.Helpers;
using PrideRio.Core.Data;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;

namespace PrideRio.Core
{
	public class Profession
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}
    public class ProfessionGroup
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Ids of the professions in this group; AccountSettingViewModel.GetProfessionIds returns
        /// this list as is.
        /// </summary>
        public List<int> Professions { get; set; }
    }
	public class ProfessionService
	{
		/// <summary>
		/// Both lookups return null when their source string is empty and rethrow any
		/// deserialization error.
		/// </summary>
		public static List<Profession> GetProfessions()
		{
			List<Profession> professionList = null;
			try
			{
				string resultJsonString = ApiCaller.GetProfession(TokenHelper.TokenKey);
				if (!string.IsNullOrEmpty(resultJsonString))
				{
					professionList = JsonConvert.DeserializeObject<List<Profession>>(resultJsonString);
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}
			return professionList;
		}

        public static List<ProfessionGroup> GetProfessionsGroup()
        {
            List<ProfessionGroup> professionGroupList = null;
            try
            {
                string resultJsonString = TalreRia.Core.Helpers.GroupProfessionHelper.ProfessionGroup;
                if (!string.IsNullOrEmpty(resultJsonString))
                {
                    professionGroupList = JsonConvert.DeserializeObject<List<ProfessionGroup>>(resultJsonString);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return professionGroupList;
        }
	}
}

namespace PrideRio.Core
{
	public class SelectProfessionViewModel
	{
		public SelectProfessionViewModel()
		{
		}
		public List<int> SelectedProfessionIds{get;set;}
		public List<Profession> Profession { get; set; }
		

		/// <summary>
		/// With SelectedProfessionIds non-empty, keeps only professions whose Id is listed, in API
		/// order; for example, ids [2, 5] against professions 1 to 6 give 2, then 5. Otherwise
		/// Profession gets the full list, which is null when the API returned nothing.
		/// </summary>
		public void GetProfessions()
		{
			try
			{
				List<Profession> listProfession = ProfessionService.GetProfessions();
				if (SelectedProfessionIds != null && SelectedProfessionIds.Count > 0)
				{
					// listProfession is null when the API returned nothing, so an empty list is
					// filtered instead.
					this.Profession = (listProfession ?? new List<Profession>()).Where(m=>SelectedProfessionIds.Contains(m.Id)).ToList();
				}
				else
				{
					this.Profession = listProfession;
				}
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

        
	}
}
