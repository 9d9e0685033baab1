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

-- ---- issue 3: user controls and exam setup ----


-- ---- issue 4: exam cell accounts ----


-- ---- issue 5: exam timetable ----
INSERT INTO tblExamSchedule (ExamId, EDate, FromTime, ToTime, Scheme) VALUES
    (1, '2026-12-14', '10:00', '12:00', 'R09'), (1, '2026-12-15', '10:00', '12:00', 'R09'),
    (1, '2026-12-15', '14:00', '16:00', 'R09'), (2, '2027-02-08', '10:00', '12:00', 'R09');
INSERT INTO tblExamScheduleSubjects (SerialNo, SubjectId, SectionId) VALUES
    (1, 5, NULL), (2, 6, 1), (2, 6, 2), (3, 1, NULL), (3, 8, NULL), (4, 5, NULL);
-- A second student user: 12A02 writes Mathematics I (slot 3) as supplementary.
INSERT INTO tblUsers (UserCode, UserName, Role, RoleID, RoleType, LevelId, BranchID, BranchCode, CourseID, CAPFullName) VALUES
    ('12A02', '12A02', 'STUDENT', 3, 'S', 3, 1, 'CSE', 1, 'Bhavana Rao');


-- ---- issue 6: exam registration ----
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
    (1, 2, 'R', 1200, 0), (2, 2, 'R', 1200, 100), (2, 1, 'S', 400, 100);
INSERT INTO tblExamRegistrationSubjects (DayReceiptNo, SemesterId, SubjectId, Regulation, ExamType) VALUES
    (1, 2, 5, 'R09', 'R'), (1, 2, 6, 'R09', 'R'), (1, 2, 7, 'R09', 'R'),
    (2, 2, 5, 'R09', 'R'), (2, 2, 6, 'R09', 'R'), (2, 2, 7, 'R09', 'R'), (2, 1, 1, 'R09', 'S');


-- ---- issue 7: invigilation ----


-- ---- issue 8: seating ----
-- Two more registrations for Mathematics II's slot (issue 5's 14/12/2026 10:00) and a seating plan begun in room 101.
INSERT INTO tblExamRegistrations (DayReceiptNo, StudentId, CourseId, BranchId, RegDate, PostedBy)
    SELECT 100 + row_number() OVER (ORDER BY RollNo), StudentId, CourseId, BranchId, '2026-11-20', 1 FROM tblStudents WHERE RollNo IN ('12A01', '12A04');
INSERT INTO tblExamRegistrationSemesters (DayReceiptNo, SemesterId, ExamType, Amount, FineAmount) VALUES
    (101, 2, 'R', 1200, 100), (102, 2, 'R', 1200, 100), (102, 1, 'S', 400, 100);
INSERT INTO tblExamRegistrationSubjects (DayReceiptNo, SemesterId, SubjectId, Regulation, ExamType)
    SELECT r.n, 2, s.SubjectId, s.Regulation, 'R' FROM (VALUES (101), (102)) r (n), tblSubjects s WHERE s.BranchId = 1 AND s.SemesterId = 2
    UNION ALL SELECT 102, 1, SubjectId, Regulation, 'S' FROM tblSubjects WHERE SubjectCode = 'CS101';
INSERT INTO tblSeatingPlan (ExamDate, ExamTime, RoomNo, RowIndex, ColIndex, RollNo, SetId, SubjectId, ExamType)
    SELECT '2026-12-14', '10:00', '101', v.rw, 1, v.rollno, 1, s.SubjectId, 'R'
    FROM tblSubjects s, (VALUES (1, '12A01'), (2, '12A02')) v (rw, rollno) WHERE s.SubjectCode = 'CS201';


-- ---- issue 9: internal exams ----


-- ---- issue 10: external results analysis ----


-- ---- issue 11: progress letters ----

