/*
 * Subscribes the address posted in the form field email. If SelectByEmail accepts it for the type
 * query value, a confirmation mail is built from SiteConfig templates and sent over SMTP; its link
 * points to QMail/MailTo.aspx with that address. The unconfirmed record is inserted only after the
 * send succeeds. Each outcome replies with a script alert that returns to the referring page.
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
using System.Net.Mail;
using System.Text;

public partial class QMail_SubscribeMail : System.Web.UI.Page
{
    B_User buser = new B_User();
    B_MailManage bmm = new B_MailManage();
    M_MailManage mm = new M_MailManage();
    string url = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // The Referer value is JavaScript-encoded because it is placed inside the quoted
        // location.href of every alert script.
        url = HttpUtility.JavaScriptStringEncode(Request.ServerVariables["http_referer"]);
        // A first request whose form field up equals "true" runs actions directly, while postbacks
        // reach it through Button1_Click.
        if (!IsPostBack)
            if (Request.Form["up"] == "true")
            {
                actions();
            }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        actions();
    }
    public void actions()
    {
        M_UserInfo mu = buser.GetLogin();
        string UserName = "朋友";
        // The greeting keeps the default name when the logged-in user info has an empty UserName.
        if (!string.IsNullOrEmpty(mu.UserName))
        {
            UserName = mu.UserName;
        }
        string FromType = "";
        if (Request.QueryString["type"] != null)
        {
            FromType = Request.QueryString["type"];
        }
        // A false result leads to the "address already exists" alert, and no mail is sent.
        bool flag = bmm.SelectByEmail(Request.Form["email"], "", FromType);
        if (flag)
        {
            string fromMailBody = SiteConfig.QMail.RegValidateContext.Replace(" ", "&nbsp;");
            // Spaces become &nbsp; before the anchor is inserted, so the anchor's own attribute
            // space survives. The href carries the URL-encoded address, while the visible text
            // shows the trimmed raw address.
            string MailContext = fromMailBody.Replace("{Url}", "<a href='" + SiteConfig.SiteInfo.SiteUrl + "/QMail/MailTo.aspx?Mail=" + HttpUtility.UrlEncode(Request.Form["email"]) + "'>" + SiteConfig.SiteInfo.SiteUrl + "/QMail/MailTo.aspx?Mail=" + Request.Form["email"].Trim() + "</a>").Replace("{UserName}", UserName).Replace("\n", "<br/>");
            MailContext = MailContext.Replace("<a$", "<a ");
            // The placeholder words for title, content and signature are replaced in the SendMail
            // call by the subject, the filled template and the site name.
            string StrBody = "<html>\n<title>标题</title>\n<body>\n<TABLE border=0 width='95%' align=center>\n<TBODY>\n<TR>\n<TD valign=middle align=top>\n内容\n<center><font color=red>签名</font>\n</TD></TR></TBODY></TABLE><br><hr width=95% size=1>\n</body>\n</html>";
            bool isok = SendMail(Request.Form["email"], SiteConfig.MailConfig.MailFrom, SiteConfig.QMail.RegValidateTitle, StrBody.Replace("内容", MailContext).Replace("标题", SiteConfig.QMail.RegValidateTitle).Replace("签名", SiteConfig.SiteInfo.SiteName), SiteConfig.MailConfig.MailServerUserName, SiteConfig.MailConfig.MailServerPassWord, SiteConfig.MailConfig.MailServer);
            if (isok)
            {
                mm.AddTime = System.DateTime.Now;
                mm.BackMostTime = System.DateTime.Now;
                mm.Email = Request.Form["email"].ToLower();
                mm.Postfix = Request.Form["email"].Substring(Request.Form["email"].LastIndexOf("@") + 1, Request.Form["email"].Length - (Request.Form["email"].Trim().LastIndexOf("@") + 1));
                // State false keeps the record unconfirmed until the confirmation page sets it to
                // true.
                mm.State = false;
                mm.SubscribeToType = FromType;
                mm.UserID = mu.UserID;
                bmm.GetInsert(mm);
                Response.Write("<script>alert('邮件已成功发送至你的邮箱，请前去邮箱查收！');location.href='" + url + "';</script>");
            }
            else
            {
                Response.Write("<script>alert('邮件发送失败');location.href='" + url + "';</script>");
            }
        }
        else
        {
            Response.Write("<script>alert('该邮件地址已存在！请重新输入！');location.href='" + url + "';</script>");
        }
    }
    /// <summary>
    /// Sends a UTF-8 HTML message with the site name as the sender's display name, through the
    /// given host and credentials. An SmtpException yields false, while exceptions raised before
    /// the try, such as from To.Add or MailAddress, reach the caller.
    /// </summary>
    public static bool SendMail(string ToMail, string FromMail, string MailSubject, string MailBody, string FromMailUn, string FromMailpwd, string Smtp)
    {
        MailMessage mymessage = new MailMessage();
        mymessage.To.Add(ToMail);
        mymessage.From = new MailAddress(FromMail, SiteConfig.SiteInfo.SiteName, System.Text.Encoding.UTF8);
        mymessage.Subject = MailSubject;
        mymessage.SubjectEncoding = System.Text.Encoding.UTF8;
        mymessage.Body = MailBody;
        mymessage.BodyEncoding = System.Text.Encoding.UTF8;
        mymessage.IsBodyHtml = true;
        mymessage.Priority = System.Net.Mail.MailPriority.Normal;
        SmtpClient smtpClient = new SmtpClient();
        smtpClient.Credentials = new System.Net.NetworkCredential(FromMailUn, FromMailpwd);
        smtpClient.Host = Smtp;
        try
        {
            smtpClient.Send(mymessage);
            return true;
        }
        catch (SmtpException)
        {
            return false;
        }
    }
}
