-- Stand-in for the patent-search export that the Annotator opens: a small sample of its
-- patents, assignees and search terms. The README and the tests build their database from it.
CREATE TABLE [Patent Crosstab] (ID INTEGER PRIMARY KEY, Assignee TEXT(255), [Document ID] TEXT(50), Title TEXT(255), [Search Groups] TEXT(255), Type TEXT(5));
INSERT INTO [Patent Crosstab] VALUES (1, 'Acme Chemicals', 'US5001001', 'Catalytic converter for low temperatures', 'A01,A02', 'B1');
INSERT INTO [Patent Crosstab] VALUES (2, 'Acme Chemicals', 'US5001002', 'Catalyst recycling process', 'A04', 'B2');
INSERT INTO [Patent Crosstab] VALUES (3, 'Borealis Polymers', 'US5002001', 'Polymer film for packaging', 'B07,C07', 'B1');
INSERT INTO [Patent Crosstab] VALUES (4, 'Borealis Polymers', 'US5002002', 'Heat resistant polymer', 'B01', 'A1');
INSERT INTO [Patent Crosstab] VALUES (5, 'Cobalt Industries', 'US5003001', 'Battery electrode coating', 'C08,G08', 'B1');
INSERT INTO [Patent Crosstab] VALUES (6, 'Cobalt Industries', 'US5003002', 'Membrane water filter', 'D09', 'B2');
INSERT INTO [Patent Crosstab] VALUES (7, 'Delta Coatings', 'US5004001', 'Anti-corrosion coating', 'C01,C06', 'B1');
INSERT INTO [Patent Crosstab] VALUES (8, 'Delta Coatings', 'US5004002', 'Medical adhesive', 'E05', 'A1');

CREATE TABLE [Standard Assignee Cell] (ID INTEGER PRIMARY KEY, Assignee TEXT(255), SelectedInAnnotator BIT);
INSERT INTO [Standard Assignee Cell] VALUES (1, 'Acme Chemicals', 1);
INSERT INTO [Standard Assignee Cell] VALUES (2, 'Borealis Polymers', 1);
INSERT INTO [Standard Assignee Cell] VALUES (3, 'Cobalt Industries', 1);
INSERT INTO [Standard Assignee Cell] VALUES (4, 'Delta Coatings', 0);

CREATE TABLE [Search Terms] ([Search Term Code] TEXT(3) PRIMARY KEY, [Search Term Definition] TEXT(255));
INSERT INTO [Search Terms] VALUES ('A01', 'Catalyst & Temperature');
INSERT INTO [Search Terms] VALUES ('A02', 'Catalyst & Pressure');
INSERT INTO [Search Terms] VALUES ('A03', 'Catalyst & Nanoparticle');
INSERT INTO [Search Terms] VALUES ('A04', 'Catalyst & Recycling');
INSERT INTO [Search Terms] VALUES ('A05', 'Catalyst & Medical');
INSERT INTO [Search Terms] VALUES ('A06', 'Catalyst & Automotive');
INSERT INTO [Search Terms] VALUES ('A07', 'Catalyst & Packaging');
INSERT INTO [Search Terms] VALUES ('A08', 'Catalyst & Electronics');
INSERT INTO [Search Terms] VALUES ('A09', 'Catalyst & Water');
INSERT INTO [Search Terms] VALUES ('A10', 'Catalyst & Process & Control');
INSERT INTO [Search Terms] VALUES ('B01', 'Polymer & Temperature');
INSERT INTO [Search Terms] VALUES ('C01', 'Coating & Temperature');
INSERT INTO [Search Terms] VALUES ('D01', 'Membrane & Temperature');
INSERT INTO [Search Terms] VALUES ('E01', 'Adhesive & Temperature');
INSERT INTO [Search Terms] VALUES ('F01', 'Sensor & Temperature');
INSERT INTO [Search Terms] VALUES ('G01', 'Battery & Temperature');
INSERT INTO [Search Terms] VALUES ('H01', 'Fiber & Temperature');
INSERT INTO [Search Terms] VALUES ('I01', 'Resin & Temperature');
INSERT INTO [Search Terms] VALUES ('J01', 'Solvent & Temperature');
