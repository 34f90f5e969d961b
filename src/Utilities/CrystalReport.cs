namespace DrariRex.WCF.Utilities
{
    public class CrystalReport
    {
    }
}
