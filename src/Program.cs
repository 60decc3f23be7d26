/*
 * Loads the settings and the printer list first. With exactly three arguments whose first is
 * "newmenu", it opens the dish-adding dialog with the other two; otherwise it opens the delivery
 * assignment screen.
 */
using System;
using System.Windows.Forms;

namespace prisatra
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            CNN.getsettinginfo();
            CNN.getprinters();

            if (args.Length == 3 && args[0] == "newmenu")
            {
                Application.Run(new newMenu(args[1], args[2]));
            }
            else
            {
                Application.Run(new frmDeliveryAssign());
            }
        }
    }
}
