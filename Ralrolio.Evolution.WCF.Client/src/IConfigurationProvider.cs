using System;

namespace Ralrolio.Evolution
{
    /// <summary>
    /// Where the remote services answer: the settings the proxies of the application server read.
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
