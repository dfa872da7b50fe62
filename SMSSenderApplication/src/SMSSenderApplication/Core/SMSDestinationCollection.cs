using System.Collections.Generic;

namespace SMSSenderApplication.Core
{
    /// <summary>
    /// A plain list of SMS destinations with no added behavior.
    /// </summary>
    public class SMSDestinationCollection : List<SMSDestination>
    {
        public SMSDestinationCollection()
        {
        }
    }
}
