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
        public static ValidationResult QueryCheck(string productName, ValidationContext context)
        {
            string[] queryWords = { "Select", "Where", "Delete", "Create" };

            foreach (string queryWord in queryWords)
            {
                // Contains is case-sensitive, so "select" passes while "Select" fails; a null name
                // never gets here, as Required is checked first.
                if (productName.Contains(queryWord))
                {
                    return new ValidationResult("Tehlikeli kelimeler yer almakta");
                }
            }

            return ValidationResult.Success;
        }
    }
}
