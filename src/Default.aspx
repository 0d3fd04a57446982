<%@ Page Language="C#" %>
<html>
<body>
<form method="post" action="QMail/SubscribeMail.aspx">
<input name="email" />
<input type="hidden" name="up" value="true" />
<input type="submit" value="订阅" />
</form>
</body>
</html>
