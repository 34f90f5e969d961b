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

-- end of reports
