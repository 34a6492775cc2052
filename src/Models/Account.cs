/*
 * Holds one guest booking. Id is the only non-string property; room, floor, duration and booking
 * time are kept as free text exactly as typed into the form. AdminController treats a non-empty
 * Room_ as a reserved room. Every other property carries a Required message for MVC model
 * validation.
 */
using System.ComponentModel.DataAnnotations;

namespace hotel_managment_system.Models
{
    public class Account
    {
        public int Id { set; get; }
        [Required(ErrorMessage = "Enter name")]
        public string Name { set; get; }
        [Required(ErrorMessage = "Enter cnic")]
        public string CNIC_ { set; get; }
        [Required(ErrorMessage = "Enter country")]
        public string Country { set; get; }
        [Required(ErrorMessage = "Enter city")]
        public string City { set; get; }
        [Required(ErrorMessage = "Enter booking time")]
        public string Booking_Time { set; get; }
        [Required(ErrorMessage = "Enter duration")]
        public string Duration { set; get; }
        [Required(ErrorMessage = "Enter email")]
        public string Email { set; get; }
        [Required(ErrorMessage = "Enter mobile#")]
        public string Mobile_ { set; get; }
        [Required(ErrorMessage = "Enter room#")]
        public string Room_ { set; get; }
        [Required(ErrorMessage = "Enter floor#")]
        public string Floor_ { set; get; }


    }
}
