namespace DrariRex.DTO
{
    public class clsDataTransferts
    {
    }
}
