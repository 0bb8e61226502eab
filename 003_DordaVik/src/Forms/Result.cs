/*
 * Wraps the Data payload one level beneath Root's result property.
 */
namespace DordaVik.Forms
{
   public class Result
    {
        public Data data { get; set; }
    }
}
