<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" Inherits="System.Web.UI.Page" Title="Examinations" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <p>Signed in as <%= HttpUtility.HtmlEncode(Convert.ToString(Session["CAPFullName"])) %>. Choose a page from the menu.</p>
</asp:Content>
