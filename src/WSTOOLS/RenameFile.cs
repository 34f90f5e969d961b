using System.IO;

namespace DrariRex.WSTOOLS
{
    public class RenameFile
    {
        /// <summary>Renames a saved file; an empty target or one equal to the source leaves it as it is, an existing target is replaced.</summary>
        public static void Main(string vppSource, string vppCible)
        {
            if (string.IsNullOrEmpty(vppCible) || Path.GetFullPath(vppCible) == Path.GetFullPath(vppSource))
                return;
            if (File.Exists(vppCible))
                File.Delete(vppCible);
            File.Move(vppSource, vppCible);
        }
    }
}
