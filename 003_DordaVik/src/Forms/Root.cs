/*
 * Top-level object: a Result payload alongside an error code and message.
 */
namespace DordaVik.Forms
{
   public class Root
    {
        public Result result { get; set; }
        public int errorCode { get; set; }
        public string errorMessage { get; set; }
    }
}
