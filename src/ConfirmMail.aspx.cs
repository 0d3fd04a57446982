/*
 * Confirms a subscription from an emailed link. The Mail query value is looked up through
 * B_MailManage.ConfirmEmail, and a returned record is saved via GetUpdate with State set to true.
 * A script alert then sends the browser to the site's default page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Components;
using EvreTix.Model;
using EvreTix.SQLDAL;

public partial class QMail_MailTo : System.Web.UI.Page
{
    B_User buser = new B_User();
    B_MailManage bmm = new B_MailManage();
    protected void Page_Load(object sender, EventArgs e)
    {
        string str = "";
        if (Request.QueryString["Mail"] != null)
        {
            M_MailManage mm = bmm.ConfirmEmail(Request.QueryString["Mail"]);
            // A null record shows the "already confirmed" message, while a request with no Mail
            // parameter at all shows the failure message.
            if (mm != null)
            {
                mm.State = true;
                bmm.GetUpdate(mm);
                str = "邮箱地址验证成功!";
            }
            else
            {
                str = "邮箱地址已经验证无需再次验证!";
            }
        }
        else
        {
            str = "邮箱地址验证失败!";
        }
        Response.Write("<script>alert('" + str + "'); location.href='" + this.ResolveUrl("~/Default.aspx") + "'</script>");
    }
}
