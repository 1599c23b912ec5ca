// Stand-in for Unity IAP's UnityEngine.Purchasing.StandardPurchasingModule (billing plug-in), written from the game's calls.
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return s_Instance;
        }
    }
}
