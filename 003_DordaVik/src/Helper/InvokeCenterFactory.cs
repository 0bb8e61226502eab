/*
 * Chooses the IInvokeCenter that calls the center from a ModeEnum: DLL gives InvokeDllCenter, COM
 * gives InvokeOcxCenter, and REST or any other value falls through to InvokeRestCenter.
 */
using DordaVik.Variables;

namespace DordaVik.Helper
{
    class InvokeCenterFactory
    {
        public IInvokeCenter create(ModeEnum mode)
        {
            IInvokeCenter ic = null;
            
            switch (mode)
            {
                case ModeEnum.DLL:
                    ic = new InvokeDllCenter();
                    break;
                case ModeEnum.COM:
                    ic = new InvokeOcxCenter();
                    break;
                case ModeEnum.REST:
                default:
                    ic = new InvokeRestCenter();
                    break;
            }
            return ic;
        }

    }
}
