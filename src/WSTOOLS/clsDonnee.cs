using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace DrariRex.WSTOOLS
{
    /// <summary>
    /// Database session of a service object: one connection and at most one transaction.
    /// The business classes run their SQL through it, with the values as parameters @p0, @p1, ...
    /// </summary>
    public class clsDonnee
    {
        private NpgsqlConnection _Connexion;
        private NpgsqlTransaction _Transaction;

        public string vogCleCryptage { get; set; }
        public string vogUtilisateur { get; set; }

        public void pvgConnectionBase()
        {
            pvgDeConnectionBase();
            _Connexion = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["DrariRex"].ConnectionString);
            _Connexion.Open();
        }

        public void pvgDeConnectionBase()
        {
            if (_Connexion != null)
                _Connexion.Dispose();
            _Connexion = null;
            _Transaction = null;
        }

        public void pvgDemarrerTransaction()
        {
            pvgConnectionBase();
            _Transaction = _Connexion.BeginTransaction();
        }

        /// <param name="vppAnnuler">true rolls the transaction back, false commits it</param>
        public void pvgTerminerTransaction(bool vppAnnuler)
        {
            try
            {
                if (_Transaction != null)
                {
                    if (vppAnnuler)
                        _Transaction.Rollback();
                    else
                        _Transaction.Commit();
                }
            }
            finally
            {
                pvgDeConnectionBase();
            }
        }

        private NpgsqlCommand pvpCommande(string vppRequete, object[] vppValeurs)
        {
            NpgsqlCommand vlcCommande = new NpgsqlCommand(vppRequete, _Connexion, _Transaction);
            for (int i = 0; i < vppValeurs.Length; i++)
                vlcCommande.Parameters.AddWithValue("p" + i, vppValeurs[i] ?? DBNull.Value);
            return vlcCommande;
        }

        /// <summary>Runs a query and returns its rows as the first table of a DataSet.</summary>
        public DataSet pvgDataSet(string vppRequete, params object[] vppValeurs)
        {
            DataSet vlds = new DataSet();
            using (NpgsqlCommand vlcCommande = pvpCommande(vppRequete, vppValeurs))
            using (NpgsqlDataAdapter vlda = new NpgsqlDataAdapter(vlcCommande))
                vlda.Fill(vlds);
            return vlds;
        }

        /// <summary>Runs a statement and returns the first column of its first row as text ("" when there is none).</summary>
        public string pvgValeur(string vppRequete, params object[] vppValeurs)
        {
            using (NpgsqlCommand vlcCommande = pvpCommande(vppRequete, vppValeurs))
            {
                object vlo = vlcCommande.ExecuteScalar();
                return vlo == null || vlo == DBNull.Value ? "" : vlo.ToString();
            }
        }

        /// <summary>Runs a statement and returns the number of rows it touched.</summary>
        public int pvgExecuter(string vppRequete, params object[] vppValeurs)
        {
            using (NpgsqlCommand vlcCommande = pvpCommande(vppRequete, vppValeurs))
                return vlcCommande.ExecuteNonQuery();
        }
    }
}
