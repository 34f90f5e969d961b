namespace DrariRex.BOJ
{
    public class clsObjetEnvoi
    {
        public string OE_D { get; set; }
        public string OE_X { get; set; }
        public string[] OE_PARAM { get; set; }
    }
}
