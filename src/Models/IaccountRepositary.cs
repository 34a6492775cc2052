/*
 * Internal contract for persisting a single Account, bound to accountRepositary in
 * NinjectWebCommon.
 */
using System.Web;

namespace hotel_managment_system.Models
{
    interface IaccountRepositary
    {
        void Save(Account ac);
    }
}
