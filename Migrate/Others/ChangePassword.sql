-- Sets the Database Manager's login to its current password.
ALTER LOGIN app_service_user WITH PASSWORD = '<NEW_DB_PASSWORD>';
GO
