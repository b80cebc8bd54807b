/*
 * Event-handler signature with the same parameters as System.EventHandler, but it is a separate
 * delegate type.
 */
using System;

namespace Ralrolio.Evolution.Application.Delegates
{
    public delegate void ChangedEventDelegate(object sender, EventArgs e);
}
