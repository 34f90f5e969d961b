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

CREATE TABLE IF NOT EXISTS cinetpay (
    id_cinetpay text PRIMARY KEY,
    id_pays text,
    apikey text,
    currency text,
    site_id text,
    customer_country text,
    customer_state text,
    customer_zip_code text
);

CREATE TABLE IF NOT EXISTS cinetpay_success (
    id_cinsuc text PRIMARY KEY,
    id_cinetrans text,
    id_utilisateur text,
    id_transaction text,
    montant numeric,
    moyen_paiement text,
    id_operateur text,
    date_paiement timestamp,
    created_at timestamp
);

CREATE TABLE IF NOT EXISTS cinetpay_transactions (
    id_cinetrans text PRIMARY KEY,
    id_cinetpay text,
    id_utilisateur text,
    montant numeric,
    transaction_id text,
    payment_token text,
    payment_url text,
    statuss text,
    code text,
    operator_id text,
    cel_phone_num text,
    api_response_id text,
    id_type_mouvement text,
    payment_method text,
    messagess text,
    created_at timestamp,
    ts_codeTest text
);

CREATE TABLE IF NOT EXISTS celpay (
    id_celpay text PRIMARY KEY,
    solde numeric,
    id_utilisateur text,
    created_at timestamp,
    updated_at timestamp
);

CREATE TABLE IF NOT EXISTS celpay_transactions (
    id_transaction text PRIMARY KEY,
    id_utilisateur_expediteur text,
    id_utilisateur_beneficiaire text,
    montant numeric,
    created_at timestamp
);

CREATE TABLE IF NOT EXISTS montant (
    id_montant text PRIMARY KEY,
    libelle_montant text,
    top_recharge integer,
    top_transfert integer,
    top_actif integer
);

CREATE TABLE IF NOT EXISTS type_mouvement (
    id_type_mouvement text PRIMARY KEY,
    libelle_type_mouvement text,
    abreviation_type_mouvement text
);

CREATE TABLE IF NOT EXISTS type_mouvement_detail (
    id_type_mouvement_detail text PRIMARY KEY,
    id_type_mouvement text,
    libelle_type_mouvement_detail text,
    abreviation_type_mouvement_detail text
);

CREATE TABLE IF NOT EXISTS panier (
    id_panier text PRIMARY KEY,
    id_utilisateur text,
    id_sujet text,
    quantite integer,
    top_panier integer,
    created_at timestamp
);

CREATE TABLE IF NOT EXISTS mouvement (
    id_mouvement text PRIMARY KEY,
    id_type_mouvement text,
    libelle_mouvement text,
    id_utilisateur text,
    id_utilisateurCredit text,
    id_utilisateurDebit text,
    id_examen text,
    montant_debit_mouvement numeric,
    montant_credit_mouvement numeric,
    id_cinetrans text
);

INSERT INTO type_mouvement (id_type_mouvement, libelle_type_mouvement, abreviation_type_mouvement) VALUES
    ('01', 'Recharge', 'REC'),
    ('02', 'Transfert', 'TRF'),
    ('03', 'Paiement', 'PAI')
ON CONFLICT DO NOTHING;

-- end of payments, wallets and movements


-- Reports
CREATE TABLE IF NOT EXISTS etat (
    ET_INDEX text PRIMARY KEY,
    ET_NOMGROUPE text,
    ET_NOMETAT text,
    ET_LIBELLEETAT text,
    ET_AFFICHER text,
    ET_DOSSIER text,
    TS_CODETYPESCHEMACOMPTABLE text,
    ET_TYPEETAT text,
    OD_APERCU text,
    ET_AFFICHERCOLNOMETATPORTRAIRE text
);
INSERT INTO etat VALUES
    ('01', 'COMPTABILITE', 'Journal.rpt', 'Journal', 'O', 'COMPTABILITE', '01', 'PDF', 'O', 'N'),
    ('02', 'COMPTABILITE', 'CompteDeResultat.rpt', 'Income statement', 'O', 'COMPTABILITE', '01', 'PDF', 'O', 'N'),
    ('03', 'COMPTABILITE', 'FicheDeSuivi.rpt', 'Account follow-up sheet', 'O', 'COMPTABILITE', '01', 'PDF', 'O', 'N'),
    ('04', 'PLAN COMPTABLE', 'Plancomptable.rpt', 'Chart of accounts', 'O', 'EDITIONPLANCOMPTABLE', '01', 'PDF', 'O', 'N'),
    ('05', 'PLAN COMPTABLE', 'CompteCollectif.rpt', 'Chart of collective accounts', 'O', 'EDITIONPLANCOMPTABLE', '01', 'PDF', 'O', 'N'),
    ('06', 'CAISSE', 'Facture.rpt', 'Invoice', 'O', 'CAISSE', '01', 'PDF', 'O', 'N'),
    ('07', 'CAISSE', 'Autres.rpt', 'Other operations', 'O', 'CAISSE', '01', 'PDF', 'O', 'N'),
    ('08', 'CAISSE', 'GuideRepartition.rpt', 'Distribution guide', 'O', 'CAISSE', '01', 'PDF', 'O', 'N'),
    ('09', 'CAISSE', 'AvancementDesTraveaux.rpt', 'Progress of the work', 'O', 'CAISSE', '01', 'PDF', 'O', 'N'),
    ('10', 'CAISSE', 'FacturationListe.rpt', 'List of invoices', 'O', 'CAISSE', '01', 'PDF', 'O', 'N'),
    ('11', 'CAISSE', 'SituationStock.rpt', 'Stock situation', 'O', 'CAISSE', '01', 'PDF', 'O', 'N'),
    ('12', 'EXAMENS', 'BulletinA.rpt', 'Report card', 'O', 'EXAMENS', '01', 'PDF', 'O', 'N'),
    ('13', 'EXAMENS', 'ResultatTest.rpt', 'Test result', 'O', 'EXAMENS', '01', 'PDF', 'O', 'N'),
    ('14', 'EXAMENS', 'Releve.rpt', 'Transcript', 'O', 'EXAMENS', '01', 'PDF', 'O', 'N'),
    ('15', 'ETABLISSEMENT', 'Etablissement.rpt', 'Establishment', 'O', 'ETABLISSEMENT', '01', 'PDF', 'O', 'N'),
    ('16', 'PRESTATIONS', 'ArticlePrestation.rpt', 'Services offered', 'O', 'PRESTATIONS', '01', 'PDF', 'O', 'N')
ON CONFLICT DO NOTHING;

-- results that the report card, test result and transcript print; FB_NOM is the layout of the report card or test result
CREATE TABLE IF NOT EXISTS bulletin (
    id_bulletin text PRIMARY KEY,
    id_examen text,
    se_codessission text,
    ts_codeTest text,
    id_utilisateur text,
    resultat numeric,
    date_resultat timestamp,
    FB_NOM text
);

-- end of reports
