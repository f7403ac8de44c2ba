/*
 * Sign-up form data. The constructor sets the five text fields to empty strings so none of them
 * starts as null. InfCount starts at zero and CustomerType at its enum default.
 */
using Selvolia.Medical.Mobile.WebApi;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class InscriptionModel
    {
        public InscriptionModel()
        {
            Email = Password = FirstName = LastName = Phone = "";
        }

        public string Email { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public int InfCount { get; set; }
        public eCustomerType CustomerType { get; set; }
    }
}
