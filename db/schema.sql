-- Schema of the back end's database (PostgreSQL). Loaded by start.sh and .ci/run; safe to load again.
-- Keys and codes are text, dates timestamp, amounts numeric. A key left empty on create is made from the sequence cle.
CREATE SEQUENCE IF NOT EXISTS cle;

-- Organisation, accounting and users

-- end of organisation, accounting and users


-- Services offered, gallery, reviews, contact and bookings

-- end of services offered, gallery, reviews, contact and bookings


-- Payments, wallets and movements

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

-- end of reports
