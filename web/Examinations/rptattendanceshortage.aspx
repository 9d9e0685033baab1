<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeBehind="rptattendanceshortage.aspx.cs" Inherits="Examinations_rptattendanceshortage"
    Title="Untitled Page" EnableEventValidation="false"%>

<%@ Register Src="~/reportHead.ascx" TagName="ReportHead" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">


 function GenerateReport()
 {
    var reportHead;
    
    reportHead=document.getElementById("ctl00_CapPlaceHolder_ReportHead1_divHead"); 
    
    var courseId=document.getElementById("ctl00_CapPlaceHolder_ddlCourse").value;
    if(courseId=="-1")
    {
        setMessage("Please select course name");
     return;
    }
   var Course=document.getElementById ("ctl00_CapPlaceHolder_ddlCourse").options[document.getElementById ("ctl00_CapPlaceHolder_ddlCourse").selectedIndex].text;
   
   var semesters = document.getElementById ("tblSemesters").getElementsByTagName ("input");
   var semesterIds="";
   var semesterNames="";
   
   for(i=0;i<semesters.length;i++)
   {
        if(semesters[i].checked)
        {
            semesterIds=semesterIds+semesters[i].value +",";
            semesterNames = semesterNames + semesters[i].parentNode.nextSibling.innerText + "|";
        }
   }
   if(semesterIds=="")
   {
        setMessage("Please select atleast 1 semester");
        return;
   }
    
   
   reportHead.style.display="none"; 
    
   var courseId=document.getElementById("ctl00_CapPlaceHolder_ddlCourse").value;
   
   var resp =window.confirm ("Do you want to print the report?");
    
   GetResponse(Examinations_rptattendanceshortage.GenerateReport (courseId,Course, semesterIds,semesterNames).response);
   
   var divReport=document.getElementById("divReport");
   divReport.innerHTML=this.response;
    
   if(resp==true)
   {
        document.getElementById("trBtns").style.display="none";
        
       var prHtml = "<html><head><title>Attendance Shortage</title> </head> <link rel=stylesheet href=~/css/SMS_style.css type=text/css>" +
                       "<body MS_POSITIONING='GridLayout' leftmargin='50' topmargin='50'>" + divReport.innerHTML+"</body>"+
                       "<script>window.onload=function(){window.print();window.close();}</sc"+"ript>" + 
                       "</html>";
        var prWin;
        prWin = window.open("","printwin","left=100,top=100,width=800,height=400");
        prWin.document.open();
        prWin.document.write (prHtml);
        prWin.document.close();
   }
   else
   {
        reportHead.style.display="";
   }
}
   
function ReportOnLoad()
{
    
    
}
 function ClearAll()
 {
    
 }
 function FillSemesters()
    {
        clearInterval(Timer);
        if(document.getElementById("ctl00_CapPlaceHolder_ddlCourse").value==-1)
        {
            document.getElementById ("tblSemesters").getElementsByTagName ("input").checked = false;
            return;
        }
        var courseid=document.getElementById("ctl00_CapPlaceHolder_ddlCourse").value;
        var divSemesters=document.getElementById("divSemesters");
        GetResponse(Examinations_rptattendanceshortage.GetSemesters(courseid).response);
        var semesters=this.response;
        
        
        divSemesters.innerHTML=semesters;
        
        PopSemesters.defaultHeaderString="Select Semesters for Attendance Shortage Report";
        PopSemesters.showPopup();
        
        var screenWidth=document.body.clientWidth;
        var screenHeight=document.body.clientHeight;
    
    var popWidth=PopSemesters.oPopupDIV.offsetWidth;
    if(screenWidth > 900 ||  screenWidth==900)
         PopSemesters.oPopupDIV.style.left=(270 - (popWidth/2)) +'px';
    else
    {
        PopSemesters.oPopupDIV.style.left=((screenWidth - popWidth)/2) + "px";
    }
    
    var popHeight=PopSemesters.oPopupDIV.offsetHeight - 60;
    
    if(screenHeight > 600)
        PopSemesters.oPopupDIV.style.top=(200 - (popHeight/2)) +'px';
    else
        PopSemesters.oPopupDIV.style.top=(screenHeight - popHeight) + "px";
    }

    </script>
   
  
   
     <table cellpadding="0" class="tableStyle" width="80%" align="center" cellspacing="0" style="height: 152px">
    <tr>
        <td background="../Images/tabletitle4.gif">
            ATTENDANCE SHORTAGE
        </td>
    </tr>
    <tr>
        <td style="height: 19px" background="../Images/subbutton.gif"  align="left">
        &nbsp;&nbsp;
  <asp:DropDownList ID="ddlCourse" CssClass="ddlstyle" runat="server" Width="170px" AppendDataBoundItems="true">
      <asp:ListItem Value="-1">-Select Course-</asp:ListItem>
      </asp:DropDownList>
        </td>
    </tr>      
    <tr>
    <td align="center">
    <uc1:ReportHead ID="ReportHead1" runat="server" RType="Attendance Shortage" />
    </td>
    </tr>   
    <tr id="trBtns">
        <td background="../Images/temp1.jpg" style="border-top-style: none;">
            <br />
            <img src="../Images/print_wheat.JPG" onmouseover="javascript:this.src='../Images/print.JPG'"
                onmouseout="JavaScript:this.src='../Images/print_wheat.JPG'" width="98" height="20"
                alt="Image" onclick ="javascript:GenerateReport()"/> &nbsp;<img src="../Images/cancel_wheat.JPG"
                    onmouseover="javascript:this.src='../Images/cancel.JPG'" onmouseout="JavaScript:this.src='../Images/cancel_wheat.JPG'"
                    width="98" height="20" alt="Image" onclick="javascript:ClearAll()" /><br />
                    &nbsp;</td>
    </tr>    
    
     </tr>
    </table>
    <div id="divSemesters" style="left:-400px;top:-100px;position:absolute;font-family:Arial;font-size:12px"></div> 
    <div id="divReport"></div>
</asp:Content>
