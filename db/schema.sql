-- PostgreSQL schema of the examinations module. Tables of the college that many pages share come first,
-- then one section per area. Names are unquoted, so PostgreSQL keeps them lower-cased.

CREATE TABLE tblCourses (
    CourseId serial PRIMARY KEY,
    CourseName varchar(100) NOT NULL,
    ShortForm varchar(20) NOT NULL,
    NoOfSemesters int NOT NULL DEFAULT 8,
    ExamSystem char(1) NOT NULL DEFAULT 'M' -- M: marks, G: grades
);

CREATE TABLE tblBranches (
    BranchId serial PRIMARY KEY,
    CourseId int NOT NULL REFERENCES tblCourses,
    BranchName varchar(100) NOT NULL,
    BranchCode varchar(20) NOT NULL
);

CREATE TABLE tblSemesters (
    SemesterId serial PRIMARY KEY,
    CourseId int NOT NULL REFERENCES tblCourses,
    SemesterName varchar(50) NOT NULL,
    SemesterNo int NOT NULL
);

CREATE TABLE tblSections (
    SectionId serial PRIMARY KEY,
    SectionName varchar(10) NOT NULL
);

CREATE TABLE tblRegulations (
    RegulationId serial PRIMARY KEY,
    CourseId int NOT NULL REFERENCES tblCourses,
    Regulation varchar(20) NOT NULL
);

CREATE TABLE tblBatches (
    BatchId serial PRIMARY KEY,
    CourseId int NOT NULL REFERENCES tblCourses,
    BatchName varchar(20) NOT NULL,
    Regulation varchar(20) NOT NULL
);

CREATE TABLE tblSubjects (
    SubjectId serial PRIMARY KEY,
    CourseId int NOT NULL REFERENCES tblCourses,
    BranchId int NOT NULL REFERENCES tblBranches,
    SemesterId int NOT NULL REFERENCES tblSemesters,
    Regulation varchar(20) NOT NULL,
    SubjectCode varchar(20) NOT NULL,
    SubjectName varchar(100) NOT NULL,
    SubjectType char(1) NOT NULL DEFAULT 'T', -- T: theory, L: lab
    Credits numeric(4,1) NOT NULL DEFAULT 4,
    IntMaxMarks int NOT NULL DEFAULT 25,
    ExtMaxMarks int NOT NULL DEFAULT 75,
    PassMarks int NOT NULL DEFAULT 40
);

CREATE TABLE tblStudents (
    StudentId serial PRIMARY KEY,
    RollNo varchar(20) NOT NULL UNIQUE,
    StudentName varchar(100) NOT NULL,
    CourseId int NOT NULL REFERENCES tblCourses,
    BranchId int NOT NULL REFERENCES tblBranches,
    SemesterId int NOT NULL REFERENCES tblSemesters,
    SectionId int NOT NULL REFERENCES tblSections,
    BatchId int NOT NULL REFERENCES tblBatches,
    Regulation varchar(20) NOT NULL,
    FatherName varchar(100),
    Address varchar(200),
    JoiningYear int
);

CREATE TABLE tblDepartments (
    DepartmentId serial PRIMARY KEY,
    DepartmentName varchar(100) NOT NULL
);

CREATE TABLE tblEmployees (
    EmployeeId serial PRIMARY KEY,
    EmployeeCode varchar(20) NOT NULL UNIQUE,
    EmployeeName varchar(100) NOT NULL,
    DepartmentId int NOT NULL REFERENCES tblDepartments,
    Designation varchar(50)
);

CREATE TABLE tblBanks (
    BankId serial PRIMARY KEY,
    BankName varchar(100) NOT NULL
);

CREATE TABLE tblClassRooms (
    RoomId serial PRIMARY KEY,
    RoomNo varchar(20) NOT NULL,
    NoOfRows int NOT NULL,
    NoOfColumns int NOT NULL,
    StudentsPerBench int NOT NULL
);

-- The sign-in stand-in copies these columns into the session; a student's UserCode is the roll number.
CREATE TABLE tblUsers (
    UserId serial PRIMARY KEY,
    UserCode varchar(20) NOT NULL UNIQUE,
    UserName varchar(100) NOT NULL,
    Role varchar(20) NOT NULL,
    RoleID int NOT NULL,
    RoleType varchar(20) NOT NULL,
    LevelId int NOT NULL,
    BranchID int NOT NULL DEFAULT 0,
    BranchCode varchar(20) NOT NULL DEFAULT '',
    CourseID int NOT NULL DEFAULT 0,
    CAPFullName varchar(100) NOT NULL,
    theme varchar(20) NOT NULL DEFAULT 'Default',
    Exam_AcademicYearID int NOT NULL DEFAULT 1,
    ExaminationYearChartID int NOT NULL DEFAULT 1
);

CREATE TABLE tblExamNames (
    SerialNo serial PRIMARY KEY,
    ExamName varchar(50) NOT NULL,
    ExamType char(1) NOT NULL -- D: descriptive, O: objective
);

-- ---- issue 3: user controls and exam setup ----


-- ---- issue 4: exam cell accounts ----
-- PayMethod: CA cash, DD demand draft, CH cheque; BankId is -1 when no bank was chosen (cash).
-- PaidFrom / ReceivedFrom: U university, C college.
CREATE TABLE tblExamExpenditures (
    ExpNo serial PRIMARY KEY,
    Amount numeric(12,2) NOT NULL,
    PaidDate date NOT NULL,
    PayMethod varchar(2) NOT NULL,
    BankId int NOT NULL,
    DDNo varchar(20) NOT NULL DEFAULT '',
    Branch varchar(100) NOT NULL DEFAULT '',
    DDDate date NOT NULL,
    Narration varchar(200) NOT NULL DEFAULT '',
    PaidTo varchar(100) NOT NULL DEFAULT '',
    PaidFrom char(1) NOT NULL
);

CREATE TABLE tblExamGrants (
    RecNo serial PRIMARY KEY,
    Amount numeric(12,2) NOT NULL,
    GrantDate date NOT NULL,
    PayMethod varchar(2) NOT NULL,
    BankId int NOT NULL,
    DDNo varchar(20) NOT NULL DEFAULT '',
    Branch varchar(100) NOT NULL DEFAULT '',
    DDDate date NOT NULL,
    Narration varchar(200) NOT NULL DEFAULT '',
    ReceivedFrom char(1) NOT NULL
);

-- The grants grid of the old grants page (SqlDataSource, stored procedure); dates dd-mm-yyyy, ToDate '0' = no end.
-- Npgsql calls it with named arguments ("ToDate" := ...), so the argument names are quoted.
CREATE FUNCTION uspGetExamGrants("ToDate" text, "FromDate" text, "RecFrom" text)
RETURNS TABLE ("Receipt No" int, "Date" text, "Amount" numeric, "Mode" text, "Narration" varchar) AS $$
    SELECT g.RecNo, to_char(g.GrantDate, 'DD/MM/YYYY'), g.Amount,
        CASE g.PayMethod WHEN 'CA' THEN 'Cash' WHEN 'DD' THEN 'D.D.' ELSE 'Cheque' END, g.Narration
    FROM tblExamGrants g
    WHERE g.ReceivedFrom = "RecFrom" AND g.GrantDate >= to_date("FromDate", 'DD-MM-YYYY')
        AND ("ToDate" = '0' OR g.GrantDate <= to_date("ToDate", 'DD-MM-YYYY'))
    ORDER BY g.GrantDate, g.RecNo;
$$ LANGUAGE sql;


-- ---- issue 5: exam timetable ----


-- ---- issue 6: exam registration ----


-- ---- issue 7: invigilation ----


-- ---- issue 8: seating ----


-- ---- issue 9: internal exams ----


-- ---- issue 10: external results analysis ----


-- ---- issue 11: progress letters ----

