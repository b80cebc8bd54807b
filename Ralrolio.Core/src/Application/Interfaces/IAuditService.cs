using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Audit;

namespace Ralrolio.Core.Application.Interfaces
{
    /// <summary>
    /// Reads the recorded changes.
    /// </summary>
    public interface IAuditService
    {
        IList<AuditDto> GetAllAudits();

        /// <summary>
        /// The changes of one table by one user between two dates; a null argument does not filter.
        /// </summary>
        IList<AuditDto> GetAllAudits(string tabla, string usuario, DateTime? fechaInicio, DateTime? fechaFinal);
    }
}
