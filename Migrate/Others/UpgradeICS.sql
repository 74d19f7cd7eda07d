-- Upgrades the local database ICS. ICS.sql makes the only schema there is, so nothing changes yet.
USE ICS;
GO
