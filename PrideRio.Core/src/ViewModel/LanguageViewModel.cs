/*
 * Loads the list of available languages from LanguageService into the Language property for
 * display, rethrowing any failure.
 */
using PrideRio.Core.Data.Models;
using System.Collections.Generic;
using System;
namespace PrideRio.Core.ViewModel
{
    public class LanguageViewModel
    {
        public LanguageViewModel()
        {
        }
        public List<Language> Language { get; set; }
        public void GetLanguages()
        {
            try
            {
                Language = LanguageService.GetLanguage();
            }
            catch(Exception e)
            {
                throw e;
            }
        }
    }
}
