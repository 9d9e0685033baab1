/*
 * Checks the invigilation pages against the sample: remuneration per department and date, posting
 * duties to an exam, the free-staff grid and the invigilation report. Each test resets the
 * database, calls the page as admin and reads the returned HTML. StaffRow cuts one employee's row
 * out of the free-staff grid so that no check can match another row.
 */
using System.Data;
using System.Web;
using NsCAPDAL;
using Xunit;

namespace CAP.Tests
{
    public class InvigilationTests
    {
        public InvigilationTests()
        {
            TestSite.ResetDatabase();
        }

        static T Page<T>() where T : new()
        {
            return TestSite.Page<T>("admin");
        }

        // The markup of one member of staff's row of the free-staff grid, up to its designation select.
        static string StaffRow(string grid, string employeeCode)
        {
            // Finds the employee code's cell, steps back to the nearest "<tr" before it and stops
            // at the row's first "</select>". If the code is not in the grid, IndexOf gives -1 and
            // LastIndexOf throws, so every caller's employee must be listed.
            string row = grid.Substring(grid.LastIndexOf("<tr", grid.IndexOf("<td>" + employeeCode + "</td>")));
            return row.Substring(0, row.IndexOf("</select>"));
        }

        [Fact]
        public void RemunerationIsListedSavedUpdatedAndDeleted()
        {
            invigilationfee page = Page<invigilationfee>();
            string list = page.ShowInvigilations(1, "14/12/2026");
            // Existing rows are listed with their amount in a text box and a delete link.
            Assert.Contains("id='txtamount_1' value='500'", list);
            Assert.Contains("_onDeleteClick(2,2,this)", list);

            // Both existing rows in one batch of the given update SQL; a new row for the Mathematics department.
            page.SaveInvigilations("14/12/2026", "1,2,", "1,2,", "550|175|", "Chief~Extra hour's duty~");
            // Amounts are '|'-separated and descriptions '~'-separated, each with a trailing
            // separator, so a description may contain an apostrophe.
            list = page.ShowInvigilations(1, "14/12/2026");
            Assert.Contains("id='txtamount_1' value='550'", list);
            Assert.Contains("id='txtamount_2' value='175'", list);
            // The apostrophe comes back encoded as &#39;.
            Assert.Contains("value='Extra hour&#39;s duty'", list);
            // A 0 in the second list makes a new row; ShowInvigilations(3, ...) then shows it
            // checked with title 4.
            Assert.Equal("Invigilation remuneration saved successfully", page.SaveInvigilations("14/12/2026", "4,", "0,", "120|", "Relief~"));
            Assert.Contains("<td title='3'><input type='checkbox' id='chk_1' title='4' checked='checked'", page.ShowInvigilations(3, "14/12/2026"));
            // The saved row belongs only to its date.
            Assert.DoesNotContain("checked", page.ShowInvigilations(3, "15/12/2026"));

            // Deleting transaction 3 removes that row, so its box is unchecked again.
            page.DeleteTransaction(3);
            Assert.DoesNotContain("checked", page.ShowInvigilations(3, "14/12/2026"));
        }

        [Fact]
        public void NewRowWithAnEmptyAmountIsSkippedAndTheOthersSaved()
        {
            invigilationfee page = Page<invigilationfee>();
            // The first new row has an empty amount and is skipped. The second, with 120, is
            // saved, and the call still reports success.
            Assert.Equal("Invigilation remuneration saved successfully", page.SaveInvigilations("15/12/2026", "1,2,", "0,0,", "|120|", "~Relief~"));
            string list = page.ShowInvigilations(1, "15/12/2026");
            // The skipped row's box is left unchecked, leaving two spaces where checked would be.
            Assert.Contains("id='chk_1' title='1'  onclick", list);
            Assert.Contains("id='txtamount_2' value='120'", list);
        }

        [Fact]
        public void DutiesArePostedToAnExamAndShownAgain()
        {
            invigilationfee page = Page<invigilationfee>();
            Assert.Equal(2, page.getBranches(1).Rows.Count);
            // The exam on 15/12/2026 shows 0 duties before any posting.
            Assert.Contains("<td>15/12/2026</td><td>Tuesday</td><td>14:00</td><td>16:00</td><td>I Year I Sem</td><td>Mathematics I</td><td align='center'>0</td>", page.ShowExams(1, 2));

            // Employee codes and designation ids are parallel: E002 gets designation 3 and E004
            // gets designation 2.
            Assert.Equal("Invigilation duties posted successfully", page.PostInvDuties("15/12/2026", 8, new[] { "E002", "E004" }, new[] { 3, 2 }));
            Assert.Contains("<td>Mathematics I</td><td align='center'>2</td>", page.ShowExams(1, 2));
            string grid = page.ShowFreeStaff("15/12/2026", "14:00", "16:00", "2", 8);
            // With duties already posted, the grid's button reads Update.
            Assert.Contains("value= ' Update'", grid);
            Assert.Contains("checked='checked'", StaffRow(grid, "E002"));
            Assert.Contains("selected=\"selected\" value=\"3\"", StaffRow(grid, "E002"));
            Assert.DoesNotContain("checked", StaffRow(grid, "E001"));

            // Posting again with E004 alone replaces the duties, so E002 is no longer checked.
            page.PostInvDuties("15/12/2026", 8, new[] { "E004" }, new[] { 2 });
            Assert.DoesNotContain("checked", StaffRow(page.ShowFreeStaff("15/12/2026", "14:00", "16:00", "1", 8), "E002"));
        }

        [Fact]
        public void FreeStaffExcludesOnlyAnOverlappingDuty()
        {
            invigilationfee page = Page<invigilationfee>();
            // Rajesh Varma invigilates Mathematics I (CSE) on 15/12/2026 14:00-16:00.
            Assert.DoesNotContain("E003", page.ShowFreeStaff("15/12/2026", "14:00", "16:00", "0", 8));
            // 15:00-17:00 overlaps the 14:00-16:00 duty. 16:00-18:00 only touches its end and
            // 10:00-12:00 lies before it, so both of those list E003 as free.
            Assert.DoesNotContain("E003", page.ShowFreeStaff("15/12/2026", "15:00", "17:00", "0", 9));
            Assert.Contains("E003", page.ShowFreeStaff("15/12/2026", "16:00", "18:00", "0", 9));
            Assert.Contains("E003", page.ShowFreeStaff("15/12/2026", "10:00", "12:00", "0", 6));
        }

        [Fact]
        public void AssignedDesignationIsSelectedByItsIdAfterALowerOneIsDeleted()
        {
            // Deleting designation 1 and its duties shifts the select's options, so the selected
            // option must follow id 2 rather than its place in the list.
            DataAccess.Run("DELETE FROM tblInvigilationDuties WHERE DesigId = 1; DELETE FROM tblInvDesignations WHERE DesigId = 1");
            string grid = Page<invigilationfee>().ShowFreeStaff("14/12/2026", "10:00", "12:00", "1", 5);
            Assert.Contains("selected=\"selected\" value=\"2\">Invigilator", StaffRow(grid, "E002"));
        }

        [Fact]
        public void ReportByDepartmentOrEmployee()
        {
            Examinations_invigilationreport page = Page<Examinations_invigilationreport>();
            DataTable employees = page.getEmployees(1);
            // The first row is the "-All-" entry, which leaves two employees of department 1.
            Assert.Equal("-All-", employees.Rows[0]["EmployeeName"]);
            Assert.Equal(3, employees.Rows.Count);

            // Employee 0 gives the whole department's report.
            string department = page.ShowInvigilationsReport(1, 0, "01/12/2026", "31/12/2026");
            Assert.Contains("STAFF OF Computer Science  DEPARTMENT", department);
            Assert.Contains("<td align='left'>E001</td><td align='left'>Dr. Suresh Babu</td><td align='left'>Bachelor of Technology</td><td align='left'>Mathematics II</td><td align='left'>Chief Superintendent</td><td align='left'>500.00</td>", department);
            // 650 equals the 500.00 shown above plus the 150 that Lakshmi Devi's own report gives.
            Assert.Contains("PAYABLE: </td><td align='left' class='cellBorder'>650</td>", department);

            string employee = page.ShowInvigilationsReport(1, 2, "01/12/2026", "31/12/2026");
            Assert.Contains("DUTIES OF Lakshmi Devi  DURING", employee);
            Assert.Contains("PAYABLE: </td><td align='left' class='cellBorder'>150</td>", employee);
            // No duties fall in January 2027.
            Assert.Contains("No data found", page.ShowInvigilationsReport(1, 0, "01/01/2027", "31/01/2027"));
        }
    }
}
