// Stand-in for Outlook: Interaction.CreateObject("Outlook.Application") finds this class by its ProgId.
using System.Runtime.InteropServices;

namespace OutlookStandIn
{
    [ComVisible(true)]
    [ProgId("Outlook.Application")]
    public class Application
    {
        /// <summary>Item type 0 (a mail item) is the only kind this stand-in makes.</summary>
        public MailItem CreateItem(int itemType)
        {
            return new MailItem();
        }
    }
}
