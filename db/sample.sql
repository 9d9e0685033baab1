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
INSERT INTO tblInvDesignations (Designation, Remunerated, CalculationType, MinimumAmount, AmountPerUnit, ApplyTA, ApplyDA) VALUES
    ('Chief Superintendent', true, 'S', 500, 300, true, true),
    ('Invigilator', true, 'S', 0, 150, false, false),
    ('Squad Member', true, 'C', 200, 100, true, false),
    ('Observer', false, 'T', 0, 0, false, false);
-- Both branches, semesters 1 and 2: regular 1000, supplementary by subjects 1-2, 3-4, 5-10.
INSERT INTO tblExamFee (CourseId, BranchId, SemesterId, ExamType, TotalAmount, FromNo, ToNo)
    SELECT 1, b, s, f.t, f.amount, f.fromno, f.tono FROM generate_series(1, 2) b, generate_series(1, 2) s,
    (VALUES ('R', 1000, 0, 0), ('S', 300, 1, 2), ('S', 500, 3, 4), ('S', 800, 5, 10)) f (t, amount, fromno, tono) ORDER BY b, s;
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


-- ---- issue 4: exam cell accounts ----
INSERT INTO tblExamExpenditures (Amount, PaidDate, PayMethod, BankId, DDNo, Branch, DDDate, Narration, PaidTo, PaidFrom) VALUES
    (4500, '2014-03-10', 'CA', -1, '', '', '2014-03-10', 'Answer booklets', 'Sri Sai Printers', 'U'),
    (12000, '2014-03-18', 'CH', 1, '204518', 'Ameerpet', '2014-03-18', 'Question paper printing', 'Vijaya Press', 'C'),
    (2750, '2014-04-02', 'DD', 2, '883102', 'Koti', '2014-04-01', 'Invigilation refreshments', 'Ganesh Caterers', 'U');
INSERT INTO tblExamGrants (Amount, GrantDate, PayMethod, BankId, DDNo, Branch, DDDate, Narration, ReceivedFrom) VALUES
    (50000, '2014-03-01', 'DD', 1, '556210', 'Ameerpet', '2014-02-27', 'Exam conduct grant', 'U'),
    (15000, '2014-03-05', 'CA', -1, '', '', '2014-03-05', 'Exam fee share', 'C'),
    (125000, '2014-04-03', 'CH', 2, '300417', 'Koti', '2014-04-02', 'Second instalment', 'U');


-- ---- issue 5: exam timetable ----
INSERT INTO tblExamSchedule (ExamId, EDate, FromTime, ToTime, Scheme) VALUES
    (1, '2026-12-14', '10:00', '12:00', 'R09'), (1, '2026-12-15', '10:00', '12:00', 'R09'),
    (1, '2026-12-15', '14:00', '16:00', 'R09'), (2, '2027-02-08', '10:00', '12:00', 'R09');
INSERT INTO tblExamScheduleSubjects (SerialNo, SubjectId, SectionId) VALUES
    (1, 5, NULL), (2, 6, 1), (2, 6, 2), (3, 1, NULL), (3, 8, NULL), (4, 5, NULL);


-- ---- issue 6: exam registration ----


-- ---- issue 7: invigilation ----
-- Mathematics II on 14/12/2026: Suresh Babu chief superintendent, Lakshmi Devi invigilator; Mathematics I (CSE)
-- on 15/12/2026 afternoon: Rajesh Varma invigilator, so he is not free for the ECE paper of that slot.
INSERT INTO tblInvigilationDuties (EDate, SubjectId, EmployeeId, DesigId) VALUES
    ('2026-12-14', 5, 1, 1), ('2026-12-14', 5, 2, 2), ('2026-12-15', 1, 3, 2);
INSERT INTO tblInvigilations (EmployeeId, IDate, Amount, Remarks) VALUES
    (1, '2026-12-14', 500, 'Chief superintendent'), (2, '2026-12-14', 150, '');


-- ---- issue 8: seating ----


-- ---- issue 9: internal exams ----


-- ---- issue 10: external results analysis ----


-- ---- issue 11: progress letters ----

