<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeBehind="Examinations_semesterinternals.aspx.cs" Inherits="Examinations_semesterinternals"
    Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <table style="width:989px; height:500px; background-color:White;background-repeat:repeat-x;
   background-image:url('../Images/img2.JPG');vertical-align:top"  cellspacing="0">
    <tr>
    <td align="center" colspan="4" class="style11" background="../images/tabletitle.jpg">
    <b>Semester Internals</b>
    </td>
    </tr>
    <tr >
    <td class="style23" align="right" style="width: 134px">
    Course :</td>
    <td style="width: 192px">
        <asp:DropDownList ID="ddlCourse" runat="server" CssClass="ddlstyle" 
            Width="177px">
        </asp:DropDownList>
    </td>
    </tr>
    </table>
   <BR />
   <table  style="width: 291px">
   <tr style="background-color:Green">
    <th style="width: 27px" >
        <input type='checkbox'  id='_chkAll'/>
    </th>
    <th style="width: 240px;text-align:left;background-color:Green">---Semester Name---</th></tr>
   
   </table> 
    <div style="border-top-width:0;border-left-width:0; border-right-width:0; border-bottom-width:0;height:325px; overflow:auto;width:291px;border: thin inset #FFFFFF;" >
   
    <table id="tblSemesters" style="width: 274px">
    <tr class="row" onmouseover="titlecolor(this)" onmouseout="titlecolor1(this)">
        <td style="width: 38px">
            <input type="checkbox" title="1" id="_chkBox1" />
        </td>
        <td style="width: 211px" onclick="checkCB(1);">
            I sem.1 year
        </td>
    </tr>
  
  
    </table>
    </div>
</asp:Content>
