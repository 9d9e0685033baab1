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


-- ---- issue 5: exam timetable ----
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


-- ---- issue 9: internal exams ----


-- ---- issue 10: external results analysis ----


-- ---- issue 11: progress letters ----

