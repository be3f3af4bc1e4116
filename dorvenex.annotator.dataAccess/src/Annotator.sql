-- The Annotator's own tables, stored queries and view, in Jet SQL. A new database gets them all.
CREATE TABLE Specifications (SpecNo INTEGER, Title TEXT(20), Description TEXT(200), PRIMARY KEY (SpecNo));
CREATE TABLE Ranks (SpecNo INTEGER, RankNo INTEGER, RankDescription TEXT(200), PRIMARY KEY (SpecNo, RankNo));
CREATE TABLE RankColors (RankNo INTEGER, RankColor INTEGER, PRIMARY KEY (RankNo));
CREATE TABLE Criteria (SpecNo INTEGER, RankNo INTEGER, CriteriaNo INTEGER, CriteriaDescription TEXT(200), PRIMARY KEY (SpecNo, RankNo, CriteriaNo));
CREATE TABLE Annotations (PatentCrossTabId INTEGER, Ranks TEXT(255), PRIMARY KEY (PatentCrossTabId));
CREATE TABLE Comments (PatentCrossTabId INTEGER, CellNo INTEGER, Comment TEXT(255), PRIMARY KEY (PatentCrossTabId, CellNo));
CREATE TABLE SavedFilters (FilterName TEXT(50), FilterValue TEXT(255), PRIMARY KEY (FilterName));
CREATE TABLE SelectedPatentTypes (PatentType TEXT(5));
CREATE TABLE PatentLocationIdx (PatentCrossTabId INTEGER, Location TEXT(10));
CREATE TABLE SelectedLocations (Location TEXT(10), PRIMARY KEY (Location));
CREATE TABLE RowHeadings (RowCode TEXT(1), Heading TEXT(255));
CREATE TABLE ColumnHeadings (ColumnCode TEXT(2), Heading TEXT(255));

CREATE VIEW qryGetPatentCrossTabByLocation AS
SELECT PatentLocationIdx.PatentCrossTabId, SelectedLocations.Location
FROM PatentLocationIdx LEFT JOIN SelectedLocations ON PatentLocationIdx.Location = SelectedLocations.Location;

INSERT INTO RankColors (RankNo, RankColor) VALUES (0, -1);
INSERT INTO RankColors (RankNo, RankColor) VALUES (1, -7278960);
INSERT INTO RankColors (RankNo, RankColor) VALUES (2, -256);
INSERT INTO RankColors (RankNo, RankColor) VALUES (3, -23296);
INSERT INTO RankColors (RankNo, RankColor) VALUES (4, -65536);
INSERT INTO SelectedPatentTypes (PatentType) SELECT DISTINCT Type FROM [Patent Crosstab];

CREATE PROCEDURE qryGetSpecNo (@SpecNo INTEGER) AS
SELECT SpecNo FROM Specifications WHERE SpecNo = @SpecNo;
CREATE PROCEDURE qryInsertSpecifications (@SpecNo INTEGER, @Title TEXT(20), @Description TEXT(200)) AS
INSERT INTO Specifications (SpecNo, Title, Description) VALUES (@SpecNo, @Title, @Description);
CREATE PROCEDURE qryUpdateSpecifications (@SpecNo INTEGER, @Title TEXT(20), @Description TEXT(200)) AS
UPDATE Specifications SET Title = @Title, Description = @Description WHERE SpecNo = @SpecNo;
CREATE PROCEDURE qryGetSpecifications AS
SELECT SpecNo, Title, Description FROM Specifications ORDER BY SpecNo;

CREATE PROCEDURE qryGetRankDescription (@SpecNo INTEGER, @RankNo INTEGER) AS
SELECT RankDescription FROM Ranks WHERE SpecNo = @SpecNo AND RankNo = @RankNo;
CREATE PROCEDURE qryInsertRanks (@SpecNo INTEGER, @RankNo INTEGER, @RankDescription TEXT(200)) AS
INSERT INTO Ranks (SpecNo, RankNo, RankDescription) VALUES (@SpecNo, @RankNo, @RankDescription);
CREATE PROCEDURE qryUpdateRanks (@SpecNo INTEGER, @RankNo INTEGER, @RankDescription TEXT(200)) AS
UPDATE Ranks SET RankDescription = @RankDescription WHERE SpecNo = @SpecNo AND RankNo = @RankNo;
CREATE PROCEDURE qryGetRanks AS
SELECT SpecNo, RankNo, RankDescription FROM Ranks ORDER BY SpecNo, RankNo;
CREATE PROCEDURE qryUpdateRankColors (@RankNo INTEGER, @RankColor INTEGER) AS
UPDATE RankColors SET RankColor = @RankColor WHERE RankNo = @RankNo;
CREATE PROCEDURE qryGetRankColors AS
SELECT RankNo, RankColor FROM RankColors ORDER BY RankNo;

CREATE PROCEDURE qryGetCriteriaRow (@SpecNo INTEGER, @RankNo INTEGER, @CriteriaNo INTEGER) AS
SELECT CriteriaDescription FROM Criteria WHERE SpecNo = @SpecNo AND RankNo = @RankNo AND CriteriaNo = @CriteriaNo;
CREATE PROCEDURE qryInsertCriteria (@SpecNo INTEGER, @RankNo INTEGER, @CriteriaNo INTEGER, @CriteriaDescription TEXT(200)) AS
INSERT INTO Criteria (SpecNo, RankNo, CriteriaNo, CriteriaDescription) VALUES (@SpecNo, @RankNo, @CriteriaNo, @CriteriaDescription);
CREATE PROCEDURE qryUpdateCriteria (@SpecNo INTEGER, @RankNo INTEGER, @CriteriaNo INTEGER, @CriteriaDescription TEXT(200)) AS
UPDATE Criteria SET CriteriaDescription = @CriteriaDescription WHERE SpecNo = @SpecNo AND RankNo = @RankNo AND CriteriaNo = @CriteriaNo;
CREATE PROCEDURE qryGetAllCriteria AS
SELECT SpecNo, RankNo, CriteriaNo, CriteriaDescription FROM Criteria ORDER BY SpecNo, RankNo, CriteriaNo;
CREATE PROCEDURE qryGetCriteria (@SpecNo INTEGER, @RankNo INTEGER) AS
SELECT SpecNo, RankNo, CriteriaNo, CriteriaDescription FROM Criteria WHERE SpecNo = @SpecNo AND RankNo = @RankNo ORDER BY CriteriaNo;

CREATE PROCEDURE qryGetAnnotationsRank (@PatentCrossTabId INTEGER) AS
SELECT Ranks FROM Annotations WHERE PatentCrossTabId = @PatentCrossTabId;
CREATE PROCEDURE qryInsertAnnotations (@PatentCrossTabId INTEGER, @Ranks TEXT(255)) AS
INSERT INTO Annotations (PatentCrossTabId, Ranks) VALUES (@PatentCrossTabId, @Ranks);
CREATE PROCEDURE qryUpdateAnnotations (@PatentCrossTabId INTEGER, @Ranks TEXT(255)) AS
UPDATE Annotations SET Ranks = @Ranks WHERE PatentCrossTabId = @PatentCrossTabId;
CREATE PROCEDURE qryGetAnnotations AS
SELECT DISTINCT [Patent Crosstab].Assignee, [Patent Crosstab].[Document ID], [Patent Crosstab].ID AS PatentCrossTabId,
[Patent Crosstab].Title, [Patent Crosstab].[Search Groups], Annotations.Ranks, [Standard Assignee Cell].SelectedInAnnotator,
[Standard Assignee Cell].ID AS AssigneeId
FROM ([Standard Assignee Cell] INNER JOIN (([Patent Crosstab] LEFT JOIN Annotations ON [Patent Crosstab].ID = Annotations.PatentCrossTabId)
INNER JOIN SelectedPatentTypes ON [Patent Crosstab].Type = SelectedPatentTypes.PatentType) ON [Standard Assignee Cell].Assignee = [Patent Crosstab].Assignee)
INNER JOIN qryGetPatentCrossTabByLocation ON [Patent Crosstab].ID = qryGetPatentCrossTabByLocation.PatentCrossTabId
WHERE ([Standard Assignee Cell].SelectedInAnnotator = True) AND (qryGetPatentCrossTabByLocation.Location Is Not Null)
ORDER BY [Patent Crosstab].Assignee, [Patent Crosstab].[Document ID];

CREATE PROCEDURE qryClearSelectedPatentTypes AS
DELETE FROM SelectedPatentTypes;
CREATE PROCEDURE qryInsertSelectedPatentTypes (@PatentType TEXT(5)) AS
INSERT INTO SelectedPatentTypes (PatentType) VALUES (@PatentType);

CREATE PROCEDURE qryGetComment (@PatentCrossTabId INTEGER, @CellNo INTEGER) AS
SELECT Comment FROM Comments WHERE PatentCrossTabId = @PatentCrossTabId AND CellNo = @CellNo;
CREATE PROCEDURE qryInsertComments (@PatentCrossTabId INTEGER, @CellNo INTEGER, @Comment TEXT(255)) AS
INSERT INTO Comments (PatentCrossTabId, CellNo, Comment) VALUES (@PatentCrossTabId, @CellNo, @Comment);
CREATE PROCEDURE qryUpdateComments (@PatentCrossTabId INTEGER, @CellNo INTEGER, @Comment TEXT(255)) AS
UPDATE Comments SET Comment = @Comment WHERE PatentCrossTabId = @PatentCrossTabId AND CellNo = @CellNo;
CREATE PROCEDURE qryGetComments AS
SELECT PatentCrossTabId, CellNo, Comment FROM Comments ORDER BY PatentCrossTabId, CellNo;
