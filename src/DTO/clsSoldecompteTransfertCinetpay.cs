namespace DrariRex.DTO
{
    public class clsSoldecompteTransfertCinetpay
    {
    }
}
