-- Upgrades Viper_Archive. Viper.sql makes the only schema there is, so nothing changes yet.
USE Viper_Archive;
GO
