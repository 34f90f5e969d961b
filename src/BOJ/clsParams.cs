/*
 * Declares clsParams as a class with no members.
 */
namespace DrariRex.BOJ
{
    public class clsParams
    {
    }
}
