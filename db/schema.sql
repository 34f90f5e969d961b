-- Schema of the back end's database (PostgreSQL). Loaded by start.sh and .ci/run; safe to load again.
-- Keys and codes are text, dates timestamp, amounts numeric. A key left empty on create is made from the sequence cle.
CREATE SEQUENCE IF NOT EXISTS cle;

-- Organisation, accounting and users

CREATE TABLE IF NOT EXISTS etablissement (
    ET_CODEETABLISSEMENT text PRIMARY KEY,
    ET_LIBELLEETABLISSEMENT text,
    ET_CONTACT text,
    ET_EMAIL text,
    ET_MOTDEPASSEEMAIL text,
    ET_ADRESSEGEOGRAPHIQUE text,
    ET_DATECREATION timestamp,
    ET_DATESAISIE timestamp
);

CREATE TABLE IF NOT EXISTS antenne (
    AN_CODEANTENNE text PRIMARY KEY,
    AG_CODEAGENT text,
    ET_CODEETABLISSEMENT text,
    AN_LIBELLEANTENNE text,
    AN_CONTACT text,
    AN_EMAIL text,
    AN_MOTDEPASSEEMAIL text,
    AN_ADRESSEGEOGRAPHIQUE text,
    AN_DATECREATION timestamp,
    AN_DATESAISIE timestamp
);

CREATE TABLE IF NOT EXISTS exercice (
    AN_CODEANTENNE text,
    EX_EXERCICE text,
    AG_CODEAGENT text,
    JT_DATEJOURNEETRAVAIL timestamp,
    EX_DATEDEBUT timestamp,
    EX_DATEFIN timestamp,
    EX_DESCEXERCICE text,
    EX_DATEDEBUTBILAN timestamp,
    EX_DATEFINBILAN timestamp,
    EX_ETATEXERCICE text,
    EX_DOUBLEEXERCICE text,
    EX_DATESAISIE timestamp,
    PRIMARY KEY (AN_CODEANTENNE, EX_EXERCICE)
);

CREATE TABLE IF NOT EXISTS journeetravail (
    AN_CODEANTENNE text,
    JT_DATEJOURNEETRAVAIL timestamp,
    JT_STATUT text,
    AG_CODEAGENT text,
    PRIMARY KEY (AN_CODEANTENNE, JT_DATEJOURNEETRAVAIL)
);

CREATE TABLE IF NOT EXISTS comptecollectif (
    CL_CODECOMPTECOLLECTIF text PRIMARY KEY,
    ET_CODEETABLISSEMENT text,
    CL_LIBELLECOMPTECOLLECTIF text,
    CL_NUMEROCOMPTECOLLECTIF text
);

CREATE TABLE IF NOT EXISTS compte (
    CO_CODECOMPTE text PRIMARY KEY,
    CL_CODECOMPTECOLLECTIF text,
    CO_LIBELLECOMPTE text,
    CO_NUMEROCOMPTE text
);

CREATE TABLE IF NOT EXISTS services (
    SE_CODESERVICE text PRIMARY KEY,
    SE_LIBELLE text
);

CREATE TABLE IF NOT EXISTS profilutilisateur (
    PO_CODEPROFIL text PRIMARY KEY,
    PO_LIBELLEPROFIL text
);

CREATE TABLE IF NOT EXISTS typeutilisateur (
    TU_CODETYPEUTILISATEUR text PRIMARY KEY,
    TU_LIBELLETYPEUTILISATEUR text
);

-- The country list reads its rows as id_pays, code_pays and nom_pays.
CREATE TABLE IF NOT EXISTS pays1 (
    id_pays text PRIMARY KEY,
    code_pays text,
    nom_pays text,
    top_actif text,
    code_iso text,
    devise_monetaire text
);

CREATE TABLE IF NOT EXISTS villes (
    id_ville text PRIMARY KEY,
    id_pays text,
    nom_ville text,
    top_actif integer
);

CREATE TABLE IF NOT EXISTS compteutilisateur (
    CU_CODECOMPTEUTULISATEUR text PRIMARY KEY,
    AN_CODEANTENNE text,
    TU_CODETYPEUTILISATEUR text,
    CU_NUMEROUTILISATEUR text,
    PO_CODEPROFIL text,
    CO_CODECOMPTE text,
    CU_CODECOMPTEUTULISATEURAGENT text,
    CU_ADRESSEGEOGRAPHIQUEUTILISATEUR text,
    CU_NOMUTILISATEUR text,
    CU_CONTACT text,
    CU_EMAIL text,
    CU_LOGIN text,
    CU_MOTDEPASSE text,
    CU_DATECREATION timestamp,
    CU_DATECLOTURE timestamp,
    CU_TOKEN text,
    PI_CODEPIECE text,
    CU_NUMEROPIECE text,
    CU_DATEPIECE timestamp
);

CREATE TABLE IF NOT EXISTS agent (
    AG_CODEAGENT text PRIMARY KEY,
    AN_CODEANTENNE text,
    CU_CODECOMPTEUTULISATEUR text,
    SE_CODESERVICE text,
    NA_CODENATUREAGENT text
);

CREATE TABLE IF NOT EXISTS acteur (
    AC_CODEACTEUR text PRIMARY KEY,
    CU_CODECOMPTEUTULISATEUR text,
    AN_CODEANTENNE text,
    TA_TYPEACTEUR text
);

CREATE TABLE IF NOT EXISTS administrateurs (
    id_admin text PRIMARY KEY,
    privilèges text
);

INSERT INTO profilutilisateur (PO_CODEPROFIL, PO_LIBELLEPROFIL) VALUES
    ('01', 'Administrator'),
    ('02', 'Operator'),
    ('03', 'Customer')
ON CONFLICT DO NOTHING;

INSERT INTO typeutilisateur (TU_CODETYPEUTILISATEUR, TU_LIBELLETYPEUTILISATEUR) VALUES
    ('01', 'Administrator'),
    ('02', 'Agent'),
    ('03', 'Customer')
ON CONFLICT DO NOTHING;

INSERT INTO services (SE_CODESERVICE, SE_LIBELLE) VALUES
    ('01', 'Management'),
    ('02', 'Cleaning'),
    ('03', 'Customer service')
ON CONFLICT DO NOTHING;

-- end of organisation, accounting and users


-- Services offered, gallery, reviews, contact and bookings

-- end of services offered, gallery, reviews, contact and bookings


-- Payments, wallets and movements

-- end of payments, wallets and movements


-- Reports

-- end of reports
