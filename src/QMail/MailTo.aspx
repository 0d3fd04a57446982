<%@ Page Language="C#" Inherits="QMail_MailTo" %>
