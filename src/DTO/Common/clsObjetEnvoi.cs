/*
 * Envelope holding TYPEOPERATION plus DATEDEBUT and DATEFIN as text.
 */
namespace DrariRex.DTO.Common
{
    public class clsObjetEnvoi
    {
        public string TYPEOPERATION { get; set; }
        public string DATEDEBUT { get; set; }
        public string DATEFIN { get; set; }
    }
}
