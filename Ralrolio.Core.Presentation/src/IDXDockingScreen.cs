/*
 * A marker interface for Caliburn.Micro screens that adds no members to IScreen.
 */
using Caliburn.Micro;

namespace Ralrolio.Core.Presentation
{
    public interface IDXDockingScreen : IScreen
    {
    }
}
