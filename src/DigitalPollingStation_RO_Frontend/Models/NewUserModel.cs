using System.ComponentModel.DataAnnotations;

namespace DigitalPollingStation_RO_Frontend.Models
{
    /// <summary>
    /// The add user form, checked with DataAnnotations before a user is made from it.
    /// </summary>
    public class NewUserModel
    {
        [Required]
        [Display(Name = "First name")]
        public string FirstName { get; set; } = string.Empty;

        [Required]
        public string Surname { get; set; } = string.Empty;

        [Required]
        [EmailAddress]
        public string Email { get; set; } = string.Empty;
    }
}
