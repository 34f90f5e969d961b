-- Schema of the back end's database (PostgreSQL). Loaded by start.sh and .ci/run; safe to load again.
-- Keys and codes are text, dates timestamp, amounts numeric. A key left empty on create is made from the sequence cle.
CREATE SEQUENCE IF NOT EXISTS cle;

-- Organisation, accounting and users

-- end of organisation, accounting and users


-- Services offered, gallery, reviews, contact and bookings
CREATE TABLE IF NOT EXISTS cleaoptionprestation (
    OP_CODEOPTION text PRIMARY KEY,
    OP_LIBELLEOPTION text,
    OP_ACTIF text
);

CREATE TABLE IF NOT EXISTS cleaparnatureprestations (
    NP_CODENATUREPRESTATION text PRIMARY KEY,
    NP_LIBELLENATUREPRESTATION text,
    NP_ACTIF text
);

CREATE TABLE IF NOT EXISTS cleapartypeprestations (
    TP_CODETYPEPRESTATION text PRIMARY KEY,
    NP_CODENATUREPRESTATION text,
    TP_LIBELLETYPEPRESTATION text,
    TP_ACTIF text
);

CREATE TABLE IF NOT EXISTS partypeacteur (
    TA_TYPEACTEUR text PRIMARY KEY,
    NA_CODENATURE text,
    TA_LIBELLETYPEACTEUR text,
    TA_DATESAISIE timestamp,
    TA_ACTIF text
);

CREATE TABLE IF NOT EXISTS cleaprestationfrequence (
    PF_CODENATUREPRESTATIONFREQUENCE text PRIMARY KEY,
    PF_LIBELLEPRESTATIONFREQUENCE text,
    PF_ACTIF text
);

CREATE TABLE IF NOT EXISTS cleaprestations (
    PR_CODEPRESTATION text PRIMARY KEY,
    TP_CODETYPEPRESTATION text,
    PR_LIBELLEPRESTATION text,
    CU_CODECOMPTEUTULISATEURAGENT text,
    PR_DESCRIPTION text,
    PR_URLIMAGE text,
    PR_DATESAISIE timestamp,
    PR_DATECLOTURE timestamp
);

CREATE TABLE IF NOT EXISTS cleaprestationsgalerietypeimage (
    TI_CODETYPEIMAGE text PRIMARY KEY,
    TI_LIBELLE text
);

CREATE TABLE IF NOT EXISTS cleaprestationsgalerie (
    GA_CODEGALERIE text PRIMARY KEY,
    PR_CODEPRESTATION text,
    TI_CODETYPEIMAGE text,
    GA_URLIMAGE text,
    GA_URLIMAGEAPRES text
);

CREATE TABLE IF NOT EXISTS cleaparstar (
    ST_IDSTATR text PRIMARY KEY,
    ST_LIBELLESTATR text,
    ST_VALEUR integer
);

CREATE TABLE IF NOT EXISTS cleaparstarcommentaire (
    CM_IDCOMMENTAIRE text PRIMARY KEY,
    ST_IDSTATR text,
    CM_COMMENTAIRE text,
    CU_CODECOMPTEUTULISATEUR text,
    CM_DATESAISIE timestamp,
    CM_STATUT text
);

CREATE TABLE IF NOT EXISTS nouscontacter (
    CT_CODECONTACT text PRIMARY KEY,
    CT_NOMS text,
    CT_EMAIL text,
    CT_MESSAGE text
);

CREATE TABLE IF NOT EXISTS facturation (
    FA_CODEFACTURATION text PRIMARY KEY,
    AN_CODEANTENNE text,
    NF_CODENATUREFACTURATION text,
    CU_CODECOMPTEUTULISATEURAGENT text,
    FA_LIBELLEFACTURATION text,
    FA_REFERENCEFACTURE text,
    CU_CODECOMPTEUTULISATEURACTEUR text,
    PF_CODENATUREPRESTATIONFREQUENCE text,
    FA_STATUT text,
    FA_DATEFACTURATION timestamp,
    FA_DATEANNULATIONFACTURATION timestamp,
    FA_DATEVALIDATION timestamp,
    FA_DATEFINTRAITEMENT timestamp,
    FA_BATHROOMNUMBER integer,
    FA_BEDROOMNUMBER integer
);

CREATE TABLE IF NOT EXISTS facturationdetailstock (
    FS_CODEFACTURATIONDETAILSTOCK text PRIMARY KEY,
    FA_CODEFACTURATION text,
    AN_CODEANTENNE text,
    PR_CODEPRESTATION text,
    FS_QUANTITEENTREE numeric,
    FS_QUANTITESORTIE numeric,
    FS_PRIXUNITAIREACHAT numeric,
    FS_PRIXUNITAIREAVENTE numeric,
    FS_STATUT text,
    FS_DATESAISIE timestamp,
    FS_DATEDEBUT timestamp,
    FS_DATEFIN timestamp,
    FS_HEUREDEBUT timestamp,
    FS_HEUREFIN timestamp
);

-- end of services offered, gallery, reviews, contact and bookings


-- Payments, wallets and movements

-- end of payments, wallets and movements


-- Reports

-- end of reports
