-- Schema of the back end's database (PostgreSQL). Loaded by start.sh and .ci/run; safe to load again.
-- Keys and codes are text, dates timestamp, amounts numeric. A key left empty on create is made from the sequence cle.
CREATE SEQUENCE IF NOT EXISTS cle;
