-- A small sample college for the start command: one course with two branches and its semesters, subjects,
-- students, employees, a bank, rooms, a user of each role, and exam names. Later sections extend it.

INSERT INTO tblCourses (CourseName, ShortForm, NoOfSemesters, ExamSystem) VALUES ('Bachelor of Technology', 'B.Tech', 8, 'M');
INSERT INTO tblBranches (CourseId, BranchName, BranchCode) VALUES (1, 'Computer Science and Engineering', 'CSE'), (1, 'Electronics and Communication Engineering', 'ECE');
INSERT INTO tblSemesters (CourseId, SemesterName, SemesterNo) VALUES
    (1, 'I Year I Sem', 1), (1, 'I Year II Sem', 2), (1, 'II Year I Sem', 3), (1, 'II Year II Sem', 4),
    (1, 'III Year I Sem', 5), (1, 'III Year II Sem', 6), (1, 'IV Year I Sem', 7), (1, 'IV Year II Sem', 8);
INSERT INTO tblSections (SectionName) VALUES ('A'), ('B');
INSERT INTO tblRegulations (CourseId, Regulation) VALUES (1, 'R09'), (1, 'R13');
INSERT INTO tblBatches (CourseId, BatchName, Regulation) VALUES (1, '2012-2016', 'R09');
INSERT INTO tblSubjects (CourseId, BranchId, SemesterId, Regulation, SubjectCode, SubjectName, SubjectType, Credits) VALUES
    (1, 1, 1, 'R09', 'CS101', 'Mathematics I', 'T', 4),
    (1, 1, 1, 'R09', 'CS102', 'Programming in C', 'T', 4),
    (1, 1, 1, 'R09', 'CS103', 'Physics', 'T', 3),
    (1, 1, 1, 'R09', 'CS104', 'C Programming Lab', 'L', 2),
    (1, 1, 2, 'R09', 'CS201', 'Mathematics II', 'T', 4),
    (1, 1, 2, 'R09', 'CS202', 'Data Structures', 'T', 4),
    (1, 1, 2, 'R09', 'CS203', 'Data Structures Lab', 'L', 2),
    (1, 2, 1, 'R09', 'EC101', 'Mathematics I', 'T', 4),
    (1, 2, 1, 'R09', 'EC102', 'Network Theory', 'T', 4),
    (1, 2, 1, 'R09', 'EC103', 'Electronics Lab', 'L', 2);
INSERT INTO tblStudents (RollNo, StudentName, CourseId, BranchId, SemesterId, SectionId, BatchId, Regulation, FatherName, Address, JoiningYear) VALUES
    ('12A01', 'Anil Kumar', 1, 1, 2, 1, 1, 'R09', 'Ramesh Kumar', '4 Park Street, Hyderabad', 2012),
    ('12A02', 'Bhavana Rao', 1, 1, 2, 1, 1, 'R09', 'Srinivas Rao', '12 Lake View, Secunderabad', 2012),
    ('12A03', 'Chaitanya Reddy', 1, 1, 2, 1, 1, 'R09', 'Venkat Reddy', '7 Hill Road, Warangal', 2012),
    ('12A04', 'Divya Sharma', 1, 1, 2, 2, 1, 'R09', 'Mohan Sharma', '21 MG Road, Vijayawada', 2012),
    ('12E01', 'Eshwar Naidu', 1, 2, 2, 1, 1, 'R09', 'Prasad Naidu', '3 Temple Street, Guntur', 2012),
    ('12E02', 'Farida Begum', 1, 2, 2, 1, 1, 'R09', 'Abdul Khader', '9 Old City, Hyderabad', 2012);
INSERT INTO tblDepartments (DepartmentName) VALUES ('Computer Science'), ('Electronics'), ('Mathematics');
INSERT INTO tblEmployees (EmployeeCode, EmployeeName, DepartmentId, Designation) VALUES
    ('E001', 'Dr. Suresh Babu', 1, 'Professor'),
    ('E002', 'Lakshmi Devi', 1, 'Assistant Professor'),
    ('E003', 'Rajesh Varma', 2, 'Associate Professor'),
    ('E004', 'Padma Priya', 3, 'Assistant Professor');
INSERT INTO tblBanks (BankName) VALUES ('State Bank of India'), ('Andhra Bank');
INSERT INTO tblClassRooms (RoomNo, NoOfRows, NoOfColumns, StudentsPerBench) VALUES ('101', 3, 2, 2), ('102', 4, 3, 1);
INSERT INTO tblUsers (UserCode, UserName, Role, RoleID, RoleType, LevelId, BranchID, BranchCode, CourseID, CAPFullName) VALUES
    ('admin', 'admin', 'ADMIN', 1, 'A', 1, 0, '', 0, 'Exam Cell Administrator'),
    ('E002', 'lakshmi', 'STAFF', 2, 'E', 2, 1, 'CSE', 1, 'Lakshmi Devi'),
    ('12A01', '12A01', 'STUDENT', 3, 'S', 3, 1, 'CSE', 1, 'Anil Kumar');
INSERT INTO tblExamNames (ExamName, ExamType) VALUES ('Mid I', 'D'), ('Mid II', 'D'), ('Online Quiz', 'O');

-- ---- user controls and exam setup ----
INSERT INTO tblInvDesignations (Designation, Remunerated, CalculationType, MinimumAmount, AmountPerUnit, ApplyTA, ApplyDA) VALUES
    ('Chief Superintendent', true, 'S', 500, 300, true, true),
    ('Invigilator', true, 'S', 0, 150, false, false),
    ('Squad Member', true, 'C', 200, 100, true, false),
    ('Observer', false, 'T', 0, 0, false, false);
-- Both branches, semesters 1 and 2: regular 1000, supplementary by subjects 1-2, 3-4, 5-10.
INSERT INTO tblExamFee (CourseId, BranchId, SemesterId, ExamType, TotalAmount, FromNo, ToNo)
    SELECT 1, b, s, f.t, f.amount, f.fromno, f.tono FROM generate_series(1, 2) b, generate_series(1, 2) s,
    (VALUES ('R', 1000, 0, 0), ('S', 300, 1, 2), ('S', 500, 3, 4), ('S', 800, 5, 10)) f (t, amount, fromno, tono) ORDER BY b, s, f.fromno;
INSERT INTO tblExamsMonths (SemesterId, ExamType, Month, Year) VALUES (1, 'R', 11, 2012), (2, 'R', 4, 2013);
INSERT INTO tblExternalGrades (CourseId, Regulation, FromPercent, ToPercent, GradePoints, GradeLetter, GradeDescription) VALUES
    (1, 'R09', 90, 100, 10, 'O', 'Outstanding'), (1, 'R09', 80, 89.99, 9, 'A', 'Excellent'),
    (1, 'R09', 70, 79.99, 8, 'B', 'Very Good'), (1, 'R09', 60, 69.99, 7, 'C', 'Good'),
    (1, 'R09', 50, 59.99, 6, 'D', 'Fair'), (1, 'R09', 40, 49.99, 5, 'E', 'Pass'), (1, 'R09', 0, 39.99, 0, 'F', 'Fail');
INSERT INTO tblInternalTypes (InternalType) VALUES ('Mid Term'), ('Quiz');
INSERT INTO tblSemesterInternals (SemesterId, ExamNameId, TheoryMarks, LabMarks, PassMarks, SequenceOrder, InternalId) VALUES
    (1, 1, 20, 25, 8, 1, 1), (1, 2, 20, 25, 8, 2, 1), (1, 3, 5, 0, 2, 3, 2),
    (2, 1, 20, 25, 8, 1, 1), (2, 2, 20, 25, 8, 2, 1), (2, 3, 5, 0, 2, 3, 2);
INSERT INTO tblBestOfInternals (SemesterId, SubjectType, CalculationType, NoOfBestOfs, MaxPercent, MinPercent) VALUES
    (1, 'T', 'B', 1, NULL, NULL), (1, 'L', 'A', NULL, NULL, NULL);


-- ---- exam cell accounts ----
INSERT INTO tblExamExpenditures (Amount, PaidDate, PayMethod, BankId, DDNo, Branch, DDDate, Narration, PaidTo, PaidFrom) VALUES
    (4500, '2014-03-10', 'CA', -1, '', '', '2014-03-10', 'Answer booklets', 'Sri Sai Printers', 'U'),
    (12000, '2014-03-18', 'CH', 1, '204518', 'Ameerpet', '2014-03-18', 'Question paper printing', 'Vijaya Press', 'C'),
    (2750, '2014-04-02', 'DD', 2, '883102', 'Koti', '2014-04-01', 'Invigilation refreshments', 'Ganesh Caterers', 'U');
INSERT INTO tblExamGrants (Amount, GrantDate, PayMethod, BankId, DDNo, Branch, DDDate, Narration, ReceivedFrom) VALUES
    (50000, '2014-03-01', 'DD', 1, '556210', 'Ameerpet', '2014-02-27', 'Exam conduct grant', 'U'),
    (15000, '2014-03-05', 'CA', -1, '', '', '2014-03-05', 'Exam fee share', 'C'),
    (125000, '2014-04-03', 'CH', 2, '300417', 'Koti', '2014-04-02', 'Second instalment', 'U');


-- ---- exam timetable ----
INSERT INTO tblExamSchedule (ExamId, EDate, FromTime, ToTime, Scheme) VALUES
    (1, '2026-12-14', '10:00', '12:00', 'R09'), (1, '2026-12-15', '10:00', '12:00', 'R09'),
    (1, '2026-12-15', '14:00', '16:00', 'R09'), (2, '2027-02-08', '10:00', '12:00', 'R09');
INSERT INTO tblExamScheduleSubjects (SerialNo, SubjectId, SectionId) VALUES
    (1, 5, NULL), (2, 6, 1), (2, 6, 2), (3, 1, NULL), (3, 8, NULL), (4, 5, NULL);
-- A second student user: 12A02 writes Mathematics I (slot 3) as supplementary.
INSERT INTO tblUsers (UserCode, UserName, Role, RoleID, RoleType, LevelId, BranchID, BranchCode, CourseID, CAPFullName) VALUES
    ('12A02', '12A02', 'STUDENT', 3, 'S', 3, 1, 'CSE', 1, 'Bhavana Rao');


-- ---- exam registration ----
INSERT INTO tblExamLateFines (SemesterId, FromDate, ToDate, Amount) VALUES
    (1, '2026-11-11', '2026-11-20', 100), (1, '2026-11-21', '2026-12-31', 250),
    (2, '2026-11-11', '2026-11-20', 100), (2, '2026-11-21', '2026-12-31', 250);
-- A recent batch for the admissions report (its year list reaches five years back).
INSERT INTO tblBatches (CourseId, BatchName, Regulation) VALUES (1, '2025-2029', 'R09');
INSERT INTO tblStudents (RollNo, StudentName, CourseId, BranchId, SemesterId, SectionId, BatchId, Regulation, JoiningYear)
    SELECT r, n, 1, b, 1, 1, (SELECT BatchId FROM tblBatches WHERE BatchName = '2025-2029'), 'R09', 2025
    FROM (VALUES ('25A01', 'Gopi Krishna', 1), ('25A02', 'Harika Devi', 1), ('25A03', 'Imran Khan', 1), ('25E01', 'Jyothi Lakshmi', 2)) v (r, n, b);
-- Backlogs: 12A01 failed Programming in C and Physics, 12A02 Mathematics I, 12E01 Network Theory (all of I Sem).
INSERT INTO tblFailedStudents (StudentId, SubjectId, Semester, Regulation) VALUES
    (1, 2, 1, 'R09'), (1, 3, 1, 'R09'), (2, 1, 1, 'R09'), (5, 9, 1, 'R09');
-- Receipt 1: 12A03 regular II Sem, by admin; receipt 2: 12A02 regular II Sem and supplementary I Sem with late fines, by E002.
INSERT INTO tblExamRegistrations (DayReceiptNo, StudentId, CourseId, BranchId, RegDate, PostedBy) VALUES
    (1, 3, 1, 1, '2026-11-05', 1), (2, 2, 1, 1, '2026-11-12', 2);
INSERT INTO tblExamRegistrationSemesters (DayReceiptNo, SemesterId, ExamType, Amount, FineAmount) VALUES
    (1, 2, 'R', 1000, 0), (2, 2, 'R', 1000, 100), (2, 1, 'S', 300, 100);
INSERT INTO tblExamRegistrationSubjects (DayReceiptNo, SemesterId, SubjectId, Regulation, ExamType) VALUES
    (1, 2, 5, 'R09', 'R'), (1, 2, 6, 'R09', 'R'), (1, 2, 7, 'R09', 'R'),
    (2, 2, 5, 'R09', 'R'), (2, 2, 6, 'R09', 'R'), (2, 2, 7, 'R09', 'R'), (2, 1, 1, 'R09', 'S');


-- ---- invigilation ----
-- Mathematics II on 14/12/2026: Suresh Babu chief superintendent, Lakshmi Devi invigilator; Mathematics I (CSE)
-- on 15/12/2026 afternoon: Rajesh Varma invigilator, so he is not free for the ECE paper of that slot.
INSERT INTO tblInvigilationDuties (EDate, SubjectId, EmployeeId, DesigId) VALUES
    ('2026-12-14', 5, 1, 1), ('2026-12-14', 5, 2, 2), ('2026-12-15', 1, 3, 2);
INSERT INTO tblInvigilations (EmployeeId, IDate, Amount, Remarks) VALUES
    (1, '2026-12-14', 500, 'Chief superintendent'), (2, '2026-12-14', 150, '');


-- ---- seating ----
-- A seating plan begun in room 101 for Mathematics II's slot in the timetable above (14/12/2026 10:00).
INSERT INTO tblSeatingPlan (ExamDate, ExamTime, RoomNo, RowIndex, ColIndex, RollNo, SetId, SubjectId, ExamType)
    SELECT '2026-12-14', '10:00', '101', v.rw, 1, v.rollno, 1, s.SubjectId, 'R'
    FROM tblSubjects s, (VALUES (1, '12A02'), (2, '12A03')) v (rw, rollno) WHERE s.SubjectCode = 'CS201';


-- ---- internal exams ----
-- Mid I of CS201 in section A: 12A03 absent.
INSERT INTO tblInternalAttendance (ExamId, SubjectId, SectionId, DateOfExam) VALUES (1, 5, 1, '2026-12-01');
INSERT INTO tblInternalAbsentees (SerialNo, StudentId) VALUES (1, 3);
-- First-semester marks of the CSE students in both mids (12A02 absent from Mid II of CS102), and Mid I of the
-- second semester: 12A01 and 12A02 tie, 12A03 was absent from CS202, so has no rank.
INSERT INTO tblInternalMarks (StudentId, SubjectId, ExamId, Marks)
    SELECT st.StudentId, s.SubjectId, e.SerialNo, CASE WHEN s.SubjectType = 'L' THEN 10 ELSE 5 END + (st.StudentId * 3 + s.SubjectId * 5 + e.SerialNo * 7) % 15
    FROM tblStudents st, tblSubjects s, tblExamNames e WHERE st.BranchId = 1 AND s.BranchId = 1 AND s.SemesterId = 1 AND e.SerialNo IN (1, 2);
UPDATE tblInternalMarks SET Marks = -1 WHERE StudentId = 2 AND SubjectId = 2 AND ExamId = 2;
INSERT INTO tblInternalMarks (StudentId, SubjectId, ExamId, Marks) VALUES
    (1, 5, 1, 18), (1, 6, 1, 15), (1, 7, 1, 22), (2, 5, 1, 16), (2, 6, 1, 17), (2, 7, 1, 22),
    (3, 5, 1, 12), (3, 6, 1, -1), (3, 7, 1, 20), (4, 5, 1, 9), (4, 6, 1, 11), (4, 7, 1, 18);
-- December of the second semester: 60 classes held; 12A02 attended 39 (65 %), 12A03 38, 12A04 30.
INSERT INTO tblClassesHeld (SubjectId, MonthNYear, ClassesHeld) VALUES (5, '12/2026', 24), (6, '12/2026', 20), (7, '12/2026', 16);
INSERT INTO tblStudentAttendance (StudentId, SubjectId, MonthNYear, ClassesAttended) VALUES
    (1, 5, '12/2026', 22), (1, 6, '12/2026', 18), (1, 7, '12/2026', 15), (2, 5, '12/2026', 16), (2, 6, '12/2026', 13), (2, 7, '12/2026', 10),
    (3, 5, '12/2026', 15), (3, 6, '12/2026', 13), (3, 7, '12/2026', 10), (4, 5, '12/2026', 12), (4, 6, '12/2026', 10), (4, 7, '12/2026', 8);


-- ---- external results analysis ----

-- A grades course (exam system G) beside the marks course, with one branch, batch, subjects and students.
INSERT INTO tblCourses (CourseName, ShortForm, NoOfSemesters, ExamSystem) VALUES ('Master of Business Administration', 'MBA', 4, 'G');
INSERT INTO tblBranches (CourseId, BranchName, BranchCode) SELECT CourseId, 'Business Administration', 'MBA' FROM tblCourses WHERE ShortForm = 'MBA';
INSERT INTO tblSemesters (CourseId, SemesterName, SemesterNo) SELECT CourseId, s.n, s.no FROM tblCourses,
    (VALUES ('I Year I Sem', 1), ('I Year II Sem', 2), ('II Year I Sem', 3), ('II Year II Sem', 4)) AS s (n, no) WHERE ShortForm = 'MBA';
INSERT INTO tblRegulations (CourseId, Regulation) SELECT CourseId, 'R12' FROM tblCourses WHERE ShortForm = 'MBA';
INSERT INTO tblBatches (CourseId, BatchName, Regulation) SELECT CourseId, '2012-2014', 'R12' FROM tblCourses WHERE ShortForm = 'MBA';
INSERT INTO tblSubjects (CourseId, BranchId, SemesterId, Regulation, SubjectCode, SubjectName, SubjectType, Credits)
SELECT b.CourseId, b.BranchId, m.SemesterId, 'R12', s.code, s.name, 'T', s.cr FROM tblBranches b
JOIN tblSemesters m ON m.CourseId = b.CourseId,
    (VALUES (1, 'MB101', 'Management Principles', 4), (1, 'MB102', 'Financial Accounting', 4), (1, 'MB103', 'Managerial Economics', 3),
            (2, 'MB201', 'Marketing Management', 4), (2, 'MB202', 'Human Resource Management', 3)) AS s (sem, code, name, cr)
WHERE b.BranchCode = 'MBA' AND m.SemesterNo = s.sem;
-- Its grade bands.
INSERT INTO tblExternalGrades (CourseId, Regulation, FromPercent, ToPercent, GradePoints, GradeLetter, GradeDescription)
SELECT c.CourseId, 'R12', g.f, g.t, g.p, g.l, g.d FROM tblCourses c,
    (VALUES (90, 100, 10, 'O', 'Outstanding'), (80, 90, 9, 'A+', 'Excellent'), (70, 80, 8, 'A', 'Very Good'),
            (60, 70, 7, 'B+', 'Good'), (50, 60, 6, 'B', 'Above Average'), (40, 50, 5, 'C', 'Average'),
            (0, 40, 0, 'F', 'Fail'), (0, 0, 0, 'AB', 'Absent')) AS g (f, t, p, l, d)
WHERE c.ShortForm = 'MBA';
INSERT INTO tblStudents (RollNo, StudentName, CourseId, BranchId, SemesterId, SectionId, BatchId, Regulation, FatherName, Address, JoiningYear, Gender)
SELECT s.r, s.n, b.CourseId, b.BranchId, m.SemesterId, 1, t.BatchId, 'R12', s.f, s.a, 2012, s.g FROM tblBranches b
JOIN tblSemesters m ON m.CourseId = b.CourseId AND m.SemesterNo = 2 JOIN tblBatches t ON t.CourseId = b.CourseId,
    (VALUES ('12M01', 'Gita Menon', 'Ravi Menon', '5 Beach Road, Visakhapatnam', 'F'), ('12M02', 'Harish Goud', 'Narayana Goud', '8 Station Road, Nizamabad', 'M'),
            ('12M03', 'Indira Patel', 'Kiran Patel', '2 Market Street, Karimnagar', 'F'), ('12M04', 'Jagan Mohan', 'Mohan Rao', '6 River Road, Rajahmundry', 'M')) AS s (r, n, f, a, g)
WHERE b.BranchCode = 'MBA';

-- External results of both semesters held so far: marks for B.Tech (absent = -1), grades for MBA.
INSERT INTO tblExternalMarks (StudentId, SubjectId, IMarks, EMarks, Grade, Result, HeldMonth, HeldYear)
SELECT st.StudentId, su.SubjectId, m.i, m.e, m.g, m.res, m.mon, m.yr FROM
    (VALUES ('12A01', 'CS101', 20, 40, NULL, 'P', 11, 2012), ('12A01', 'CS102', 22, 40, NULL, 'P', 11, 2012), ('12A01', 'CS103', 18, 40, NULL, 'P', 11, 2012), ('12A01', 'CS104', 20, 60, NULL, 'P', 11, 2012),
            ('12A02', 'CS101', 10, 30, NULL, 'P', 11, 2012), ('12A02', 'CS102', 10, 30, NULL, 'P', 11, 2012), ('12A02', 'CS103', 10, 30, NULL, 'P', 11, 2012), ('12A02', 'CS104', 10, 30, NULL, 'P', 11, 2012),
            ('12A03', 'CS101', 15, -1, NULL, 'F', 11, 2012), ('12A03', 'CS102', 15, 35, NULL, 'P', 11, 2012), ('12A03', 'CS103', 15, 30, NULL, 'P', 11, 2012), ('12A03', 'CS104', 20, 50, NULL, 'P', 11, 2012),
            ('12A04', 'CS101', 23, 62, NULL, 'P', 11, 2012), ('12A04', 'CS102', 24, 66, NULL, 'P', 11, 2012), ('12A04', 'CS103', 23, 65, NULL, 'P', 11, 2012), ('12A04', 'CS104', 25, 70, NULL, 'P', 11, 2012),
            ('12E01', 'EC101', 20, 50, NULL, 'P', 11, 2012), ('12E01', 'EC102', 20, 55, NULL, 'P', 11, 2012), ('12E01', 'EC103', 20, 60, NULL, 'P', 11, 2012),
            ('12E02', 'EC101', 15, 35, NULL, 'P', 11, 2012), ('12E02', 'EC102', 15, 40, NULL, 'P', 11, 2012), ('12E02', 'EC103', 20, 40, NULL, 'P', 11, 2012),
            ('12A01', 'CS201', 20, 50, NULL, 'P', 4, 2013), ('12A01', 'CS202', 18, 50, NULL, 'P', 4, 2013), ('12A01', 'CS203', 22, 60, NULL, 'P', 4, 2013),
            ('12A02', 'CS201', 15, 30, NULL, 'P', 4, 2013), ('12A02', 'CS202', 15, 35, NULL, 'P', 4, 2013), ('12A02', 'CS203', 20, 40, NULL, 'P', 4, 2013),
            ('12A03', 'CS201', 15, 40, NULL, 'P', 4, 2013), ('12A03', 'CS202', 15, 45, NULL, 'P', 4, 2013), ('12A03', 'CS203', 20, 45, NULL, 'P', 4, 2013),
            ('12A04', 'CS201', 24, 66, NULL, 'P', 4, 2013), ('12A04', 'CS202', 24, 68, NULL, 'P', 4, 2013), ('12A04', 'CS203', 25, 70, NULL, 'P', 4, 2013),
            ('12M01', 'MB101', NULL, NULL, 'O', 'P', 11, 2012), ('12M01', 'MB102', NULL, NULL, 'A+', 'P', 11, 2012), ('12M01', 'MB103', NULL, NULL, 'A', 'P', 11, 2012),
            ('12M02', 'MB101', NULL, NULL, 'B', 'P', 11, 2012), ('12M02', 'MB102', NULL, NULL, 'B', 'P', 11, 2012), ('12M02', 'MB103', NULL, NULL, 'B', 'P', 11, 2012),
            ('12M03', 'MB101', NULL, NULL, 'A', 'P', 11, 2012), ('12M03', 'MB102', NULL, NULL, 'A', 'P', 11, 2012), ('12M03', 'MB103', NULL, NULL, 'A', 'P', 11, 2012),
            ('12M04', 'MB101', NULL, NULL, 'C', 'P', 11, 2012), ('12M04', 'MB102', NULL, NULL, 'F', 'F', 11, 2012), ('12M04', 'MB103', NULL, NULL, 'AB', 'F', 11, 2012),
            ('12M01', 'MB201', NULL, NULL, 'O', 'P', 4, 2013), ('12M01', 'MB202', NULL, NULL, 'A+', 'P', 4, 2013),
            ('12M02', 'MB201', NULL, NULL, 'B', 'P', 4, 2013), ('12M02', 'MB202', NULL, NULL, 'B', 'P', 4, 2013),
            ('12M03', 'MB201', NULL, NULL, 'A', 'P', 4, 2013), ('12M03', 'MB202', NULL, NULL, 'A', 'P', 4, 2013),
            ('12M04', 'MB201', NULL, NULL, 'C', 'P', 4, 2013), ('12M04', 'MB202', NULL, NULL, 'B', 'P', 4, 2013))
    AS m (roll, code, i, e, g, res, mon, yr)
JOIN tblStudents st ON st.RollNo = m.roll
JOIN tblSubjects su ON su.SubjectCode = m.code AND su.BranchId = st.BranchId;

-- The faculty already saved for one subject of CSE section A.
INSERT INTO tblFacultyAnalysis (BatchId, SemesterId, SectionId, SubjectId, SubjectName, Faculty, FacultyId, NoOfReg, NoOfAttend, NoOfPass, HighMark, MinMarks, AvgMarks)
SELECT (SELECT BatchId FROM tblBatches WHERE BatchName = '2012-2016'), su.SemesterId, 1, su.SubjectId, su.SubjectName, e.EmployeeName, e.EmployeeId, 3, 2, 2, 60, 40, 50
FROM tblSubjects su, tblEmployees e WHERE su.SubjectCode = 'CS101' AND e.EmployeeCode = 'E004';
-- MBA's exam fees (every branch): regular 1500, supplementary 400 for one or two subjects, 700 for more.
INSERT INTO tblExamFee (CourseId, BranchId, SemesterId, ExamType, TotalAmount, FromNo, ToNo)
    SELECT s.CourseId, 0, s.SemesterId, f.t, f.amount, f.fromno, f.tono FROM tblSemesters s JOIN tblCourses c ON c.CourseId = s.CourseId,
    (VALUES ('R', 1500, 0, 0), ('S', 400, 1, 2), ('S', 700, 3, 10)) f (t, amount, fromno, tono) WHERE c.ShortForm = 'MBA' ORDER BY s.SemesterNo, f.fromno;


-- ---- progress letters ----
UPDATE tblStudents SET Gender = 'F' WHERE RollNo IN ('12A02', '12A04', '12E02');
INSERT INTO tblExamYearCharts (Description, HeldMonth, HeldYear) VALUES ('November 2012', 11, 2012), ('April 2013', 4, 2013);
