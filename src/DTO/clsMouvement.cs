/*
 * Movement record with a movement type, user, credit and debit users, exam id, debit and credit
 * amounts, a transaction id and SOLDE. Amounts are strings, so this type does no arithmetic or
 * format checks.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsMouvement
    {
        public string id_type_mouvement { get; set; }
        public string libelle_mouvement { get; set; }
        public string id_utilisateur { get; set; }
        public string id_utilisateurCredit { get; set; }
        public string id_utilisateurDebit { get; set; }
        public string id_examen { get; set; }
        public string montant_debit_mouvement { get; set; }
        public string montant_credit_mouvement { get; set; }
        public string id_cinetrans { get; set; }
        public string SOLDE { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
