/*
 * Declares clsEnumere as a class with no members.
 */
namespace DrariRex.DTO.Enumere
{
    public class clsEnumere
    {
    }
}
