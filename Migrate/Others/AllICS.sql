-- Creates the archive databases ICS_Archive and ICS_Common.
CREATE DATABASE ICS_Archive;
GO
CREATE DATABASE ICS_Common;
GO
