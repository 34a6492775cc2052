/*
 * Holds one sign-up record. HomeController.Save fills it, putting separately salted PBKDF2 hashes
 * into Password and Con_Password rather than the typed text, so those two columns differ even when
 * the passwords matched. The MetadataType attribute names the class itself.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace hotel_managment_system.Models
{
    [MetadataType(typeof(Register))]
    public class Register
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "enter name")]
        public string Name { get; set; }
        [Required(ErrorMessage = "e-mail")]
        public string E_mail { get; set; }
        [Required(ErrorMessage = "enter mobile")]
        public string Mobile { get; set; }
        [Required(ErrorMessage = "enter password")]
        public string Password { get; set; }
        [Required(ErrorMessage = "enter password")]
        public string Con_Password { get; set; }
        [Required(ErrorMessage = "Enter birthday")]
        public string Birthday { get; set; }
    }
}
