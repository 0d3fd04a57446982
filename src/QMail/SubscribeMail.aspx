<%@ Page Language="C#" Inherits="QMail_SubscribeMail" %>
<html>
<body>
<form runat="server">
<input name="email" />
<asp:Button ID="Button1" runat="server" Text="订阅" OnClick="Button1_Click" />
</form>
</body>
</html>
