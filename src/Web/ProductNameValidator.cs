using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Ria.Data;

namespace ValidationSystem.Web
{
    /// <summary>
    /// Shared makes the validator available on the client as well, so the same check runs before
    /// and during submit.
    /// </summary>
    [Shared]
    public static class ProductNameValidator
    {
        public static bool QueryCheck(string productName, ValidationContext context, out ValidationResult result)
        {
            string[] queryWords = { "Select", "Where", "Delete", "Create" };

            foreach (string queryWord in queryWords)
            {
                // Contains is case-sensitive, so "select" passes while "Select" fails; a null name
                // throws here.
                if (productName.Contains(queryWord))
                {
                    result = new ValidationResult("Tehlikeli kelimeler yer almakta");
                    return false;
                }
            }

            result = null;
            return true;
        }
    }
}
