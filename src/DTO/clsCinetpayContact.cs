namespace DrariRex.DTO
{
    public class clsCinetpayContact
    {
    }
}
