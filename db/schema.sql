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
-- The internal exams of a semester (exam names), with their theory, lab and pass marks and order.
CREATE TABLE tblSemesterInternalExams (
    SemesterId int NOT NULL REFERENCES tblSemesters,
    ExamNameId int NOT NULL REFERENCES tblExamNames,
    TheoryMarks int NOT NULL,
    LabMarks int NOT NULL,
    PassMarks int NOT NULL,
    SequenceOrder int NOT NULL,
    InternalId int,
    PRIMARY KEY (SemesterId, ExamNameId)
);

-- ---- issue 4: exam cell accounts ----


-- ---- issue 5: exam timetable ----


-- ---- issue 6: exam registration ----


-- ---- issue 7: invigilation ----


-- ---- issue 8: seating ----


-- ---- issue 9: internal exams ----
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

-- ---- issue 10: external results analysis ----


-- ---- issue 11: progress letters ----

