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

-- ---- user controls and exam setup ----
-- Invigilation designations and how their remuneration is worked out: calculation type S per session,
-- T per student, C per course; at least MinimumAmount, AmountPerUnit per unit; TA and DA on top or not.
CREATE TABLE tblInvDesignations (
    DesigId serial PRIMARY KEY,
    Designation varchar(50) NOT NULL,
    Remunerated boolean NOT NULL DEFAULT true,
    CalculationType char(1) NOT NULL DEFAULT 'S',
    MinimumAmount numeric(10,2) NOT NULL DEFAULT 0,
    AmountPerUnit numeric(10,2) NOT NULL DEFAULT 0,
    ApplyTA boolean NOT NULL DEFAULT false,
    ApplyDA boolean NOT NULL DEFAULT false
);

-- Exam fees of a course, branch (0: every branch) and semester: ExamType R (regular) one flat amount,
-- S (supplementary) one amount per range FromNo..ToNo of the number of subjects registered.
CREATE TABLE tblExamFee (
    SerialNo serial PRIMARY KEY,
    CourseId int NOT NULL REFERENCES tblCourses,
    BranchId int NOT NULL DEFAULT 0,
    SemesterId int NOT NULL REFERENCES tblSemesters,
    ExamType char(1) NOT NULL,
    TotalAmount numeric(10,2) NOT NULL,
    FromNo int NOT NULL DEFAULT 0,
    ToNo int NOT NULL DEFAULT 0
);

-- The month and year of a semester's exams and their type (R regular, S supplementary).
CREATE TABLE tblExamsMonths (
    SemesterId int PRIMARY KEY REFERENCES tblSemesters,
    ExamType char(1) NOT NULL,
    Month int NOT NULL,
    Year int NOT NULL
);

-- External grade bands of a course and regulation.
CREATE TABLE tblExternalGrades (
    GradeId serial PRIMARY KEY,
    CourseId int NOT NULL REFERENCES tblCourses,
    Regulation varchar(20) NOT NULL,
    FromPercent numeric(5,2) NOT NULL,
    ToPercent numeric(5,2) NOT NULL,
    GradePoints int NOT NULL,
    GradeLetter varchar(5) NOT NULL,
    GradeDescription varchar(50) NOT NULL DEFAULT ''
);

CREATE TABLE tblInternalTypes (
    InternalId serial PRIMARY KEY,
    InternalType varchar(50) NOT NULL
);

-- The internal exams of a semester: max marks of theory and lab subjects, pass marks, order, internal type.
CREATE TABLE tblSemesterInternals (
    SemesterId int NOT NULL REFERENCES tblSemesters,
    ExamNameId int NOT NULL REFERENCES tblExamNames,
    TheoryMarks int NOT NULL DEFAULT 0,
    LabMarks int NOT NULL DEFAULT 0,
    PassMarks int NOT NULL DEFAULT 0,
    SequenceOrder int NOT NULL DEFAULT 0,
    InternalId int REFERENCES tblInternalTypes,
    PRIMARY KEY (SemesterId, ExamNameId)
);

-- How the internal marks of a semester's subjects of one type are reckoned: CalculationType A average of all,
-- B best NoOfBestOfs, V average of the best NoOfBestOfs, P percent (MaxPercent, MinPercent).
CREATE TABLE tblBestOfInternals (
    SemesterId int NOT NULL REFERENCES tblSemesters,
    SubjectType char(1) NOT NULL,
    CalculationType char(1) NOT NULL,
    NoOfBestOfs int,
    MaxPercent numeric(5,2),
    MinPercent numeric(5,2)
);


-- ---- exam cell accounts ----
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


-- ---- exam timetable ----
-- A slot of an exam's timetable: date, time and scheme (the regulation); its subjects (and sections, null: all).
CREATE TABLE tblExamSchedule (
    SerialNo serial PRIMARY KEY,
    ExamId int NOT NULL REFERENCES tblExamNames,
    EDate date NOT NULL,
    FromTime time NOT NULL,
    ToTime time NOT NULL,
    Scheme varchar(20) NOT NULL DEFAULT ''
);

CREATE TABLE tblExamScheduleSubjects (
    SerialNo int NOT NULL REFERENCES tblExamSchedule ON DELETE CASCADE,
    SubjectId int NOT NULL REFERENCES tblSubjects,
    SectionId int REFERENCES tblSections
);


-- ---- exam registration ----
-- R: a regular student; any other type (D: detained) writes even its current semester as supplementary.
ALTER TABLE tblStudents ADD COLUMN StudentType char(1) NOT NULL DEFAULT 'R';

-- Late fine for registering between FromDate and ToDate (both included).
CREATE TABLE tblExamLateFines (
    SerialNo serial PRIMARY KEY,
    SemesterId int NOT NULL REFERENCES tblSemesters,
    FromDate date NOT NULL,
    ToDate date NOT NULL,
    Amount numeric(10,2) NOT NULL
);

-- A student's failed subjects (backlogs); Semester is the subject's semester id.
CREATE TABLE tblFailedStudents (
    StudentId int NOT NULL REFERENCES tblStudents,
    SubjectId int NOT NULL REFERENCES tblSubjects,
    Semester int NOT NULL REFERENCES tblSemesters,
    Regulation varchar(20),
    PRIMARY KEY (StudentId, SubjectId)
);

-- One fee receipt: a student's exam registration on a date, posted by a user.
CREATE TABLE tblExamRegistrations (
    DayReceiptNo int PRIMARY KEY,
    StudentId int NOT NULL REFERENCES tblStudents,
    CourseId int NOT NULL REFERENCES tblCourses,
    BranchId int NOT NULL REFERENCES tblBranches,
    RegDate date NOT NULL,
    PostedBy int NOT NULL REFERENCES tblUsers
);

-- The semesters a receipt pays for: ExamType R regular or S supplementary, with the fee and the late fine.
CREATE TABLE tblExamRegistrationSemesters (
    DayReceiptNo int NOT NULL REFERENCES tblExamRegistrations ON DELETE CASCADE,
    SemesterId int NOT NULL REFERENCES tblSemesters,
    ExamType char(1) NOT NULL,
    Amount numeric(10,2) NOT NULL,
    FineAmount numeric(10,2) NOT NULL DEFAULT 0,
    PRIMARY KEY (DayReceiptNo, SemesterId)
);

-- The subjects registered under each semester of a receipt.
CREATE TABLE tblExamRegistrationSubjects (
    DayReceiptNo int NOT NULL,
    SemesterId int NOT NULL,
    SubjectId int NOT NULL REFERENCES tblSubjects,
    Regulation varchar(20),
    ExamType char(1) NOT NULL,
    PRIMARY KEY (DayReceiptNo, SubjectId),
    FOREIGN KEY (DayReceiptNo, SemesterId) REFERENCES tblExamRegistrationSemesters ON DELETE CASCADE
);


-- ---- invigilation ----
-- Remuneration paid to a member of staff for invigilation on a date.
CREATE TABLE tblInvigilations (
    SerialNo serial PRIMARY KEY,
    EmployeeId int NOT NULL REFERENCES tblEmployees,
    IDate date NOT NULL,
    Amount real NOT NULL DEFAULT 0,
    Remarks varchar(100) NOT NULL DEFAULT ''
);

-- Invigilation duties: a member of staff posted, with an invigilation designation, to the exam of a subject on a
-- date; the time is that of the subject's timetable slot on that date.
CREATE TABLE tblInvigilationDuties (
    DutyId serial PRIMARY KEY,
    EDate date NOT NULL,
    SubjectId int NOT NULL REFERENCES tblSubjects,
    EmployeeId int NOT NULL REFERENCES tblEmployees,
    DesigId int NOT NULL
);


-- ---- seating ----
-- A seating plan: one student per bench (row, column) of a room at an exam date and time.
CREATE TABLE tblSeatingPlan (
    SeatId serial PRIMARY KEY,
    ExamDate date NOT NULL,
    ExamTime time NOT NULL,
    RoomNo varchar(20) NOT NULL,
    RowIndex int NOT NULL,
    ColIndex int NOT NULL,
    RollNo varchar(20) NOT NULL,
    SetId int NOT NULL DEFAULT 0,
    SubjectId int NOT NULL REFERENCES tblSubjects,
    ExamType char(1) NOT NULL DEFAULT 'R',
    UNIQUE (ExamDate, ExamTime, RoomNo, RowIndex, ColIndex)
);


-- ---- internal exams ----
-- An internal exam held for a subject and section on a date, and the students absent from it.
CREATE TABLE tblInternalAttendance (
    SerialNo serial PRIMARY KEY,
    ExamId int NOT NULL REFERENCES tblExamNames,
    SubjectId int NOT NULL REFERENCES tblSubjects,
    SectionId int NOT NULL REFERENCES tblSections,
    DateOfExam date NOT NULL,
    UNIQUE (ExamId, SubjectId, SectionId)
);

CREATE TABLE tblInternalAbsentees (
    SerialNo int NOT NULL REFERENCES tblInternalAttendance ON DELETE CASCADE,
    StudentId int NOT NULL REFERENCES tblStudents
);

-- A student's marks in an internal exam of a subject; -1: absent.
CREATE TABLE tblInternalMarks (
    StudentId int NOT NULL REFERENCES tblStudents,
    SubjectId int NOT NULL REFERENCES tblSubjects,
    ExamId int NOT NULL REFERENCES tblExamNames,
    Marks int NOT NULL,
    PRIMARY KEY (StudentId, SubjectId, ExamId)
);

-- Classes held of a subject in a month (MM/YYYY), and the classes each student attended.
CREATE TABLE tblClassesHeld (
    SubjectId int NOT NULL REFERENCES tblSubjects,
    MonthNYear char(7) NOT NULL,
    ClassesHeld int NOT NULL,
    PRIMARY KEY (SubjectId, MonthNYear)
);

CREATE TABLE tblStudentAttendance (
    StudentId int NOT NULL REFERENCES tblStudents,
    SubjectId int NOT NULL REFERENCES tblSubjects,
    MonthNYear char(7) NOT NULL,
    ClassesAttended int NOT NULL,
    PRIMARY KEY (StudentId, SubjectId, MonthNYear)
);

-- ---- external results analysis ----

ALTER TABLE tblStudents ADD COLUMN IF NOT EXISTS Gender char(1) NOT NULL DEFAULT 'M';

-- University (external) results, one row per student and subject: marks for a marks course (EMarks -1 absent),
-- the grade letter for a grades course (marks null); Result P or F; the month and year the exam was held.
CREATE TABLE tblExternalMarks (
    MarkId serial PRIMARY KEY,
    StudentId int NOT NULL REFERENCES tblStudents,
    SubjectId int NOT NULL REFERENCES tblSubjects,
    IMarks int,
    EMarks int,
    Grade varchar(5),
    Result char(1) NOT NULL,
    HeldMonth int NOT NULL,
    HeldYear int NOT NULL,
    UNIQUE (StudentId, SubjectId)
);

-- The saved subject and faculty analysis of a class (batch, subject, section).
CREATE TABLE tblFacultyAnalysis (
    AnalysisId serial PRIMARY KEY,
    BatchId int NOT NULL REFERENCES tblBatches,
    SemesterId int NOT NULL,
    SectionId int NOT NULL,
    SubjectId int NOT NULL REFERENCES tblSubjects,
    SubjectName varchar(100) NOT NULL,
    Faculty varchar(100) NOT NULL DEFAULT '',
    FacultyId int NOT NULL DEFAULT 0,
    NoOfReg int NOT NULL DEFAULT 0,
    NoOfAttend int NOT NULL DEFAULT 0,
    NoOfPass int NOT NULL DEFAULT 0,
    HighMark int NOT NULL DEFAULT 0,
    MinMarks int NOT NULL DEFAULT 0,
    AvgMarks int NOT NULL DEFAULT 0,
    MaxObtainedGrade varchar(5) NOT NULL DEFAULT ''
);


-- ---- progress letters ----

-- Exam-year charts: the university exam sessions, by the month and year the exams were held.
CREATE TABLE tblExamYearCharts (
    ExamYearChartId serial PRIMARY KEY,
    Description varchar(50) NOT NULL,
    HeldMonth int NOT NULL,
    HeldYear int NOT NULL
);

