/*
 * Declares two delegate types, hidden from COM, for handlers told of action flag changes or
 * property changes.
 */
using System.Runtime.InteropServices;
using cvdActions=MiviTro.Professional.Actions;

namespace IxreNia
{
    [ComVisible(false)]
    public delegate void ActionFlagChangedEventHandler(object sender, cvdActions.ActionFlags flags);

    [ComVisible(false)]
    public delegate void PropertyChangedEventHandler(object sender);


}
