namespace DordaVik.Forms
{
    public class Result
    {
        public Data data { get; set; }
    }
}
