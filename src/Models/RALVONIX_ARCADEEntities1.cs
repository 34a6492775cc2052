/*
 * Entity Framework Core context over the Accounts and Registers tables, connecting to PostgreSQL
 * through Npgsql with the configuration connection string named RALVONIX_ARCADEEntities1.
 */
using System.Configuration;
using Microsoft.EntityFrameworkCore;

namespace hotel_managment_system.Models
{
    public class RALVONIX_ARCADEEntities1 : DbContext
    {
        public DbSet<Account> Accounts { get; set; }
        public DbSet<Register> Registers { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["RALVONIX_ARCADEEntities1"].ConnectionString);
        }
    }
}
