-- Creates the Qx archive database Viper_Archive.
CREATE DATABASE Viper_Archive;
GO
