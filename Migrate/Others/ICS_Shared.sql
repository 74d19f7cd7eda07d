-- Creates the shared database ICS_Shared.
CREATE DATABASE ICS_Shared;
GO
