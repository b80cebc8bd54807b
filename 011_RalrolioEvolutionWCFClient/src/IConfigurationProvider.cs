using System;

namespace Ralrolio.Evolution.WCF.Client
{
    /// <summary>
    /// Where the remote services answer: the settings the proxies read.
    /// </summary>
    public interface IConfigurationProvider
    {
        /// <summary>
        /// The base address of the application server; each service answers under it at the name
        /// of its interface.
        /// </summary>
        Uri ServerAddress { get; }
    }
}
