/*
 * Declares int-returning calls that pass results and error text back through ref strings; the
 * interface is internal to this assembly.
 */
namespace DordaVik.Helper
{
    interface IInvokeCenter
    {
        int Init(ref string pErrMsg);
        int DownloadFile(string inputData, ref string outputData);
        int UploadFile(string inputData, ref string outputData, ref string pErrMsg);
        int Business(string inputData, ref string outputData, ref string pErrMsg);
        int BusinessExt(string inputData, ref string outputData, ref string pErrMsg);
    }
}
