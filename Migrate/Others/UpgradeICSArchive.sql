-- Upgrades ICS_Archive and ICS_Common. AllICS.sql makes the only schema there is, so nothing changes yet.
USE ICS_Archive;
GO
USE ICS_Common;
GO
