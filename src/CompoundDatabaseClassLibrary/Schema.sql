CREATE TABLE Version (Version TEXT);

CREATE TABLE Compounds (CompoundID INTEGER PRIMARY KEY, Name TEXT, Formula TEXT, Mass REAL, CAS TEXT, Info TEXT, Structure TEXT);
CREATE TABLE Groups (GroupID INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE CompoundsInGroup (CompoundsInGroupID INTEGER PRIMARY KEY, CompoundID INTEGER, GroupID INTEGER);

CREATE TABLE ColumnChemistry (ColumnChemistryID INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE ColumnLength (ColumnLengthID INTEGER PRIMARY KEY, Length REAL);
CREATE TABLE ColumnDiameter (ColumnDiameterID INTEGER PRIMARY KEY, Diameter REAL);
CREATE TABLE ColumnParticle (ColumnParticleID INTEGER PRIMARY KEY, ParticleSize REAL);
CREATE TABLE Columns (ColumnID INTEGER PRIMARY KEY, Name TEXT, ChemistryID INTEGER, LengthID INTEGER, DiameterID INTEGER, ParticleID INTEGER);
CREATE TABLE Methods (MethodID INTEGER PRIMARY KEY, Name TEXT, ColumnID INTEGER);
CREATE TABLE MethodBlobs (MethodBlobID INTEGER PRIMARY KEY, MethodID INTEGER, Blob BLOB);

CREATE TABLE IonModes (IonModeID INTEGER PRIMARY KEY, Name TEXT);
-- Type bits: 2 or 4 = MRM, 1 or 8 = SIR; AcquisitionDetails1..5 are ids in the MRM or SIR table
CREATE TABLE IonDetails (IonDetailsID INTEGER PRIMARY KEY, CompoundID INTEGER, IonModeID INTEGER, Type INTEGER,
    AcquisitionDetails1 INTEGER, AcquisitionDetails2 INTEGER, AcquisitionDetails3 INTEGER, AcquisitionDetails4 INTEGER, AcquisitionDetails5 INTEGER);
CREATE TABLE MRMAcquisitionDetails (MRMAcquisitionDetailsID INTEGER PRIMARY KEY, ParentMass REAL, ProductMass REAL, CV INTEGER, CE INTEGER);
CREATE TABLE SIRAcquisitionDetails (SIRAcquisitionDetailsID INTEGER PRIMARY KEY, ParentMass REAL, CV INTEGER);

CREATE TABLE CompoundTypes (CompoundTypeID INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE QuanIonDetails (QuanIonDetailsID INTEGER PRIMARY KEY, Mass REAL);
-- IS1ID..IS6ID are the ids of other QuantitationDetails rows (internal standards)
CREATE TABLE QuantitationDetails (QuantitationDetailsID INTEGER PRIMARY KEY, IonDetailsID INTEGER, MethodID INTEGER, RT REAL, CompoundTypeID INTEGER,
    QuanIonDetailsID1 INTEGER, QuanIonDetailsID2 INTEGER, QuanIonDetailsID3 INTEGER, QuanIonDetailsID4 INTEGER, QuanIonDetailsID5 INTEGER,
    IS1ID INTEGER, IS2ID INTEGER, IS3ID INTEGER, IS4ID INTEGER, IS5ID INTEGER, IS6ID INTEGER);

CREATE TABLE Analyses (AnalysisID INTEGER PRIMARY KEY, Name TEXT, MethodID INTEGER);
CREATE TABLE CompoundsInAnalysis (CompoundsInAnalysisID INTEGER PRIMARY KEY, AnalysisID INTEGER, IonDetailsID INTEGER);
