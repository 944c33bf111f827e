/*
 * Serializable row of contact data (type, CCOId, role, name, email) with a parameterless
 * constructor and one that sets every property.
 */
using System;

namespace CDSAPI
{
   [Serializable]
   public class UserTypeRow
   {
       public UserTypeRow()
       {
           
       }
       /// <summary>
       /// The mail argument is stored in Email.
       /// </summary>
       public UserTypeRow(string contactType, string ccoId, string role, string firstName, string lastName, string mail)
       {
           ContactType = contactType;
           CCOId = ccoId;
           Role = role;
           FirstName = firstName;
           LastName = lastName;
           Email = mail;

       }
       public string ContactType { get; set; }
       public string CCOId { get; set; }
       public string Role { get; set; }      
      
       public string FirstName { get; set; }
       public string LastName { get; set; }
       public string Email { get; set; }
   }
}
