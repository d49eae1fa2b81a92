CREATE TABLE login (Username nvarchar(50), password nvarchar(50), confirmpassword nvarchar(50), email nvarchar(100));
CREATE TABLE Students_info (Roll_NO int, Stu_Name nvarchar(50), Mobile nvarchar(20), stu_year int);
CREATE TABLE fourbasicinfo (rollno int, sname nvarchar(50), mobnum nvarchar(20));
CREATE TABLE seconditbasicinfo (rollno int, sname nvarchar(50), mobnum nvarchar(20));
CREATE TABLE threeitbasicinfo (rollno int, sname nvarchar(50), mobnum nvarchar(20));
CREATE TABLE staff (staffid int, sname nvarchar(50), mobnum nvarchar(20));
CREATE TABLE stud_info (Roll_No int, Student_Name nvarchar(50), Batch nvarchar(20), Semester nvarchar(10), Mobile_No nvarchar(20),
  MA6453 nvarchar(10), EC6504 nvarchar(10), CS6401 nvarchar(10), CS6402 nvarchar(10), CS6403 nvarchar(10),
  CS6551 nvarchar(10), IT6501 nvarchar(10), CS6502 nvarchar(10), IT6502 nvarchar(10), IT6503 nvarchar(10), EC6801 nvarchar(10),
  CS6601 nvarchar(10), IT6601 nvarchar(10), CS6659 nvarchar(10), CS6660 nvarchar(10), IT6602 nvarchar(10), ElectiveI nvarchar(10),
  IT6701 nvarchar(10), CS6701 nvarchar(10), IT6702 nvarchar(10), CS6703 nvarchar(10), ElectiveII nvarchar(10),
  IT6801 nvarchar(10), ElectiveIII nvarchar(10), ElectiveIV nvarchar(10), ElectiveV nvarchar(10));
CREATE TABLE student (Roll_No nvarchar(20), DOB nvarchar(20));
CREATE TABLE studentdetail (rollno int, sname nvarchar(50), fathername nvarchar(50), mothername nvarchar(50));
