/*
 * Holds dashboard totals as nullable numbers: client, reserved and vacant room counts as decimal,
 * and total income as int.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace hotel_managment_system.Models
{
    public class Admin
    {
        public int Id { set; get; }
        public Nullable<decimal> Total_Clients { set; get; }
        public Nullable<decimal> Reserved_Rooms { set; get; }
        public Nullable<decimal> Vacent_Rooms { set; get; }
        public Nullable<int> Total_Incom { set; get; }
    }
}
