namespace DrariRex.DTO
{
    public class clsDataContact
    {
    }
}
