namespace DrariRex.DTO
{
    public class clsCinetpayMoneyContac
    {
    }
}
