/*
 * Billing or order record that joins billing fields with the customer's user fields and the
 * prestation's code, label and status. Dates, times and room counts are strings.
 */
using System.Collections.Generic;
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsFacturation
    {
        public string FA_CODEFACTURATION { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string NF_CODENATUREFACTURATION { get; set; }
        public string CU_CODECOMPTEUTULISATEURAGENT { get; set; }
        public string FA_LIBELLEFACTURATION { get; set; }
        public string CU_CODECOMPTEUTULISATEURACTEUR { get; set; }
        public string FA_DATEFACTURATION { get; set; }
        public string FA_REFERENCEFACTURE { get; set; }
        public string FA_DATEANNULATIONFACTURATION { get; set; }
        public string FA_DATEVALIDATION { get; set; }
        public string FA_DATEFINTRAITEMENT { get; set; }
        public string FA_STATUT { get; set; }
        public string PF_CODENATUREPRESTATIONFREQUENCE { get; set; }
        public string FA_BATHROOMNUMBER { get; set; }
        public string FA_BEDROOMNUMBER { get; set; }
        public string CU_NUMEROUTILISATEUR { get; set; }
        public string CU_NOMUTILISATEUR { get; set; }
        public string CU_CONTACT { get; set; }
        public string CU_EMAIL { get; set; }
        public string NUMEROFACTURE { get; set; }
        public string PR_CODEPRESTATION { get; set; }
        public string PR_LIBELLEPRESTATION { get; set; }
        public string PR_STATUT { get; set; }
        public string FS_DATEDEBUT { get; set; }
        public string FS_DATEFIN { get; set; }
        public string FS_HEUREDEBUT { get; set; }
        public string FS_HEUREFIN { get; set; }
        /// <summary>
        /// These two flags are the only bool fields; every other scalar on this type is a string.
        /// </summary>
        public bool PR_STATUTAVIS { get; set; }
        public bool PR_STATUTANNULER { get; set; }
        /// <summary>
        /// A nested user account sits beside the flat CU_ fields, and the detail lines are held in
        /// a list of clsFacturationdetailstock. Nothing here keeps them consistent with each other.
        /// </summary>
        public clsCompteutilisateur clsCompteutilisateur { get; set; }
        public List<clsFacturationdetailstock> clsFacturationdetailstocks { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
