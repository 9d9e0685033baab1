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
-- B best NoOfBestOfs, P percent (MaxPercent, MinPercent).
CREATE TABLE tblBestOfInternals (
    SemesterId int NOT NULL REFERENCES tblSemesters,
    SubjectType char(1) NOT NULL,
    CalculationType char(1) NOT NULL,
    NoOfBestOfs int,
    MaxPercent numeric(5,2),
    MinPercent numeric(5,2)
);


-- ---- issue 4: exam cell accounts ----


-- ---- issue 5: exam timetable ----


-- ---- issue 6: exam registration ----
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


-- ---- issue 7: invigilation ----


-- ---- issue 8: seating ----


-- ---- issue 9: internal exams ----


-- ---- issue 10: external results analysis ----


-- ---- issue 11: progress letters ----

