/*
 * Event arguments that carry the BaseClass raising an event, with Owner settable only inside the
 * assembly; the parameterless constructors leave Owner null. The data-request variant adds a
 * Cancel flag for handlers to set.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace galriVex.Veloz.Framework
{
    public class BaseClassEventArgs : EventArgs
    {
        public BaseClassEventArgs() : base()
        {
        }
        public BaseClassEventArgs(BaseClass Owner)
        {
            this.Owner = Owner;
        }
        public BaseClass Owner { get; internal set; }
    }
    public class BaseClassDataRequestEventArgs : BaseClassEventArgs
    {
        public BaseClassDataRequestEventArgs() : base()
        {
        }
        public BaseClassDataRequestEventArgs(BaseClass Owner) : base(Owner)
        {
        }
        public bool Cancel { get; set; }
    }
}
