/*
 * Result holder with a success flag plus either a DataSet or a string, filled through one of two
 * SetValue overloads.
 */
using System.Data;

namespace DrariRex.BOJ
{
    public class clsObjetRetour
    {
        public bool OR_BOOLEEN { get; set; }
        public DataSet OR_DATASET { get; set; }
        public string OR_STRING { get; set; }

        public void SetValue(bool vppBooleen, DataSet vppDataSet, string vppMessage)
        {
            // The flag is false whenever the DataSet is null. For example, SetValue(true, null,
            // "ok") still leaves OR_BOOLEEN false.
            OR_BOOLEEN = vppBooleen && vppDataSet != null;
            OR_DATASET = vppDataSet;
        }

        public void SetValue(bool vppBooleen, string vppValeur, string vppMessage)
        {
            OR_BOOLEEN = vppBooleen;
            OR_STRING = vppValeur;
        }
    }
}
