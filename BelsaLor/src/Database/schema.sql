-- Tables of Database/mywebcps.db, created by Global.Application_Start when the file is missing.
create table user_info (Id integer primary key, Language text, HelpPane text);
insert into user_info (Id, Language) values (1, 'en-US');
create table my_profile_info_data (Id text, Name text, Model text, Address text, Details text);
create table my_profile_data_address (address text);
create table read_radio_info (read_radio_name text);
