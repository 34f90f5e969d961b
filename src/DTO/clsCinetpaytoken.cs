/*
 * Holds an Apikey and Password pair as strings.
 */
namespace DrariRex.DTO
{
    public class clsCinetpaytoken
    {
        public string Apikey { get; set; }
        public string Password { get; set; }
    }
}
