/*
 * Holds a single token string, with no request envelope or result status.
 */
namespace DrariRex.DTO
{
    public class clsDataToken
    {
        public string token { get; set; }
    }
}
