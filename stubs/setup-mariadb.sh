#!/usr/bin/env bash
# Stand-in for the licence server: the local MariaDB, with the account that _001_License names
# (database QDELI5ACCOUNT, user licenseuser). The program creates the LICENSE and DEVICE tables
# and each machine's application database itself, so the account may create databases.
set -e
mariadb <<'SQL'
SET GLOBAL innodb_strict_mode=OFF;
CREATE DATABASE IF NOT EXISTS QDELI5ACCOUNT DEFAULT CHARACTER SET utf8 COLLATE utf8_general_ci;
CREATE USER IF NOT EXISTS 'licenseuser'@'localhost' IDENTIFIED BY 'DB_PASSWORD_PLACEHOLDER';
CREATE USER IF NOT EXISTS 'licenseuser'@'127.0.0.1' IDENTIFIED BY 'DB_PASSWORD_PLACEHOLDER';
GRANT ALL ON *.* TO 'licenseuser'@'localhost';
GRANT ALL ON *.* TO 'licenseuser'@'127.0.0.1';
SQL
