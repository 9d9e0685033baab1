<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" enableEventValidation="false" CodeBehind="externalgradepoints.aspx.cs" Inherits="Examinations_externalgradepoints" Title="" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script language="javascript" type="text/javascript">
    var gradeid = 0;
    $(document).ready(function() {
    });
    function fillGrades() {
        $("#divgrades").empty();
        var courseid = $("#<%=ddlcourse.ClientID %>").val();

        if (courseid == "") {
            alert('<%=Resources.Attendance.PleaseSelectCourse%>');
            $("#<%=ddlcourse.ClientID %>").focus();
            return false;
        }

        $.ajax({
            type: "POST",
            url: "externalgradepoints.aspx/GetCourseGradePoints",
            data: "{'courseid':'" + $("#<%=ddlcourse.ClientID %>").val() + "'}",
            contentType: "application/json; charset=utf-8",
            dataType: "json",
            // call back function
            success: function(msg) {
                $("#divgrades").empty().append(msg.d);
            },
            error: function(info) {

            }
        });
    }
    
</script>
<table width="200px">
    <tr>
        <td><asp:DropDownList ID="ddlcourse" runat="server"></asp:DropDownList></td>
    </tr>
</table>
</asp:Content>
