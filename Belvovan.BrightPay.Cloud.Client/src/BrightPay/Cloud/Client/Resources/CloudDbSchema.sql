CREATE TABLE payrollstatus (
  CloudID nvarchar(50) NOT NULL PRIMARY KEY,
  PollPeriodSeconds integer NOT NULL,
  UploadPeriodMinutes integer NOT NULL,
  LastPollTimestamp datetime NOT NULL,
  LastUploadFileTimestamp datetime NOT NULL,
  LastUploadTimestamp datetime NOT NULL
)
