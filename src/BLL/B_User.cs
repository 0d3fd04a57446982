/*
 * Builds the current user from the forms-authentication identity, or returns an empty M_UserInfo
 * (UserID 0, null name) when the request has no forms identity.
 */
using System.Web;
using System.Web.Security;
using EvreTix.Model;

namespace EvreTix.BLL
{
    public class B_User
    {
        public M_UserInfo GetLogin()
        {
            M_UserInfo mu = new M_UserInfo();
            FormsIdentity id = HttpContext.Current.User.Identity as FormsIdentity;
            if (id != null)
            {
                mu.UserName = id.Name;
                // UserData must hold the numeric user ID, because int.Parse throws otherwise.
                mu.UserID = int.Parse(id.Ticket.UserData);
            }
            return mu;
        }
    }
}
